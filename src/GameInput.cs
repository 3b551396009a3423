/// <summary>
/// タッチ入力のインターフェース
/// プラットフォーム毎の制御はここで行う
/// </summary>

using UnityEngine;

/// <summary>
/// Each platform subclasses this, so callers drive serve, stroke, skip and replay input without
/// knowing which platform handles the touches.
/// </summary>
public abstract class GameInput : MonoBehaviour{

	/// <summary>
	/// サーブ準備時判定の初期化
	/// </summary>
	public abstract void initServeReady ();
	
	/// <summary>
	/// サーブ入力判定の初期化
	/// </summary>
	public abstract void InitServeInput ();

	/// <summary>
	/// ストローク入力判定の初期化
	/// </summary>
	public abstract void InitStrokeInput();
	
	/// <summary>
	/// サーブ待機時の入力判定
	/// </summary>
	/// <returns><c>true</c>, if servereayinput process was serveed, <c>false</c> otherwise.</returns>
	public abstract bool ServeReayInputProcess ();
	
	/// <summary>
	/// サーブ時の入力判定
	/// </summary>
	public abstract void ServeInputProcess ();
	
	/// <summary>
	/// ストローク時の入力判定
	/// </summary>
	public abstract void StrokeInputProcess();
	
	/// <summary>
	/// シーン変更スキップのタッチを表示
	/// </summary>
	public abstract void initSkipGesture();
	
	
	/// <summary>
	/// シーン変更判定
	/// </summary>
	public abstract void SkipGestureProcess ();
	
	/// <summary>
	/// 再生確認
	/// </summary>
	public abstract void InitRePlay ();
	
	/// <summary>
	/// 再生確認入力
	/// </summary>
	public abstract void SkipRePlay ();
	
	/// <summary>
	/// Abstract like the rest, so every platform subclass must implement it.
	/// </summary>
	public abstract void ClearSwingInput ();
	
}
