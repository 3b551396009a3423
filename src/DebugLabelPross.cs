/*
 * Holds inspector-assigned UI labels, blanks them all at start and lets callers set one label's
 * text by index.
 */
using UnityEngine;

public class DebugLabelPross : MonoBehaviour
{
    public UILabel[] debugLabel;
	
	
	void Start()
	{
        for (int i = 0; i < debugLabel.Length; i++)
        {
            debugLabel[i].text = null;
        }
	}

    public void DebugLabelTextChange(int num , string info)
    {
        debugLabel[num].text = info;
    }


}
