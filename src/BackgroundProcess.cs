/*
 * Two background-motion helpers. positionPinPong moves a public value to a goal and back, slowing
 * each leg. BGNPCAnimCtrl keeps an NPC hidden until a delayed coroutine shows it playing "Move",
 * and SetNPCAnimationEnd cuts that wait short to switch the NPC to "Sit".
 */
using UnityEngine;
using System.Collections;

public class  positionPinPong
{
    private float startvalue;
    private float goalvlaue;
    public float currentvalue;
    /// <summary>
    /// Because this starts at 2, OneceCalculate reports finished until Start resets it to 0.
    /// </summary>
    private int goalCount = 2;
    private float vellocity = 30;


    public positionPinPong()
    {

    }

    public void Start( float tstartvalue , float tgoalvalue )
    {
        startvalue = tstartvalue;
        goalvlaue  = tgoalvalue;
  
        goalCount = 0;
        vellocity = 30.0f;
        
    }

    public  bool OneceCalculate()
    {
        if(goalCount == 2)
             return true;

        currentvalue = Mathf.MoveTowards(currentvalue, goalvlaue, vellocity * Time.deltaTime);

        // MoveTowards lands exactly on the goal once it is within one step, so this equality is
        // reached. Example: Start(0, 10) runs at 30 per second up to 10, then at 7.5 back to 0,
        // and the call after that second arrival returns true.
        if(currentvalue == goalvlaue)
        {
            goalvlaue = startvalue;
            vellocity *= 0.25f;
            goalCount ++;
        }
        
        return false;
    }

}

public class BGNPCAnimCtrl : MonoBehaviour
{
    public GameObject m_NPCObj = null;
    public float m_iniDelay = 0f;   
    private Coroutine m_npcAnimRoutine = null;
    

    void OnEnable()
    { 
        //default NPC
        m_NPCObj.SetActive(false);
    }


    // Use this for initialization
    void Start()
    {
        m_npcAnimRoutine = StartCoroutine(StartNPCAnim(m_iniDelay));
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator StartNPCAnim(float delay)
    {
        yield return new WaitForSeconds(delay);

        m_NPCObj.SetActive(true);
        Animation anim = m_NPCObj.GetComponent<Animation>();
        anim.clip = anim.GetClip("Move");
        anim.Play();


        yield break;
    }

    public void SetNPCAnimationEnd()
    {
        // Stopping the pending coroutine keeps it from switching the NPC to "Move" after "Sit" has
        // been set.
        if (m_npcAnimRoutine != null)
        {
            StopCoroutine(m_npcAnimRoutine);
            m_npcAnimRoutine = null;
        }

        if(m_NPCObj.activeSelf == false)
            m_NPCObj.SetActive(true);

        Animation anim = m_NPCObj.GetComponent<Animation>();
        anim.clip = anim.GetClip("Sit");
        anim.Play();
    }

}
