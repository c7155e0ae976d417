/*
 * Moves the lift that collects money from the workspaces. Each run lowers LiftObj to Bottom with
 * physicsTrigger on, waits bottomWait seconds, then raises it back to Top. While the trigger is
 * on, LiftTrigger moves each touched workspace's money into this MoneyHere. inProcess blocks
 * overlapping runs: a request made mid-run is queued in inputRun and replayed later. After hiring,
 * autoLoop starts a new run after each one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lift : SingleMono<Lift>
{
    public GameObject Boss;
    public Transform LiftObj;
    public Transform Top, Bottom;
    /// <summary>
    /// Set in Start; LiftTrigger puts collected money here.
    /// </summary>
    internal MoneyHere moneyHere;
    Transform bossPos;
    Upgradable levelState;
    bool hired;
    public WorkSpace workSpaceNew;
    bool autoLoop;
    internal bool inProcess;
    bool inputRun;
    [SerializeField] Collider2D physicsTrigger;
    public float runSpeed=2.0f;
    public float everyLevelExSpeed=0.5f;
    public float bottomWait=1f;
    // Start is called before the first frame update
    void Start()
    {
        levelState = GetComponent<Upgradable>();
        bossPos = transform.Find("LiftObj").Find("BossPos");
        moneyHere = GetComponent<MoneyHere>();
    }
    /// <summary>
    /// Works only once: it spawns the boss under BossPos, turns on the automatic loop and starts
    /// the first run.
    /// </summary>
    public void OnHIre()
    {
        if(hired)
        {
            return;
        }
        hired = true;
        GameObject.Instantiate(Boss, bossPos);
        autoLoop = true;
        InputRun();
    }
    public void OnNewWorkSpaceUnlock(Transform t, WorkSpace workSpace)
    {
        // Bottom takes the new workspace's height and keeps its x and z, so later runs reach that
        // floor.
        workSpaceNew = workSpace;
        var p = Bottom.position;
        p.y = t.position.y;
        Bottom.position = p;
    }

    public bool InputPrepare
    {
        get
        {
            if(inProcess)
            {
                return false;
            }
            return true;
        }
    }
    [ContextMenu("Run")]
    public void InputRun()
    {
        if(inProcess)
        {
            inputRun = true;
            return;
        }
        StartCoroutine(RunProcess());
    }

    /// <summary>
    /// Example: runSpeed 2 and everyLevelExSpeed 0.5 at level 4 give 4 units per second.
    /// </summary>
    public float Speed => runSpeed+everyLevelExSpeed*levelState.level;

    IEnumerator RunProcess()
    {
        inProcess = true;
        physicsTrigger.enabled = true;
        // The check comes after each move, so the lift can pass Bottom by up to one frame's
        // travel.
        while (LiftObj.position.y>Bottom.position.y)
        {
            LiftObj.Translate(Vector3.down * Time.deltaTime * Speed);
            yield return null;
        }
        // Turned off before the wait, so money is collected only on the way down.
        physicsTrigger.enabled = false;
        yield return new WaitForSeconds(bottomWait);
        while (LiftObj.position.y < Top.position.y)
        {
            LiftObj.Translate(Vector3.up * Time.deltaTime * Speed);
            yield return null;
        }
        inProcess = false;

        yield return new WaitForSeconds(0.5f);
        // A queued request goes first; either branch starts the next run through InputRun.
        if(inputRun)
        {
            inputRun = false;
            InputRun();
        }
        else if (autoLoop)
        {
            InputRun();
        }
        
    }
}
