/*
 * Records this object's position, rotation and the player's speed once per physics step, then
 * replays them. While recording, FixedUpdate appends a snapShot to intData, and stopRecording
 * files that take into one of the five dataList slots. startRecording refuses once five takes have
 * been stopped. startPlayback joins every non-empty slot back into intData. FixedUpdate then steps
 * aPointer through the joined samples, driving the transform and the player's speed, and calls
 * EndOfReplay near the end and again at the end.
 */
using System.Collections;
using UnityEngine;

public class Recorder : MonoBehaviour {
    private bool isReplaying;
    private bool isRecording;
    /// <summary>
    /// Five stored takes, created in Start, which must run before stopRecording or startPlayback
    /// touch them.
    /// </summary>
    private System.Collections.ArrayList[] dataList;
    private bool isActive;
    private int totalData;
    private int totalSnapCount;
    /// <summary>
    /// Set by the first EndOfReplay that finds a TouchToSkip, so Skip is sent at most once per
    /// Recorder.
    /// </summary>
    private bool skiped;

    /// <summary>
    /// Working buffer: the take being recorded, or during playback the joined takes.
    /// </summary>
    private ArrayList intData = new ArrayList();
    private int aPointer = 1;

    private snapShot snap;

    private void Start()
    {
        dataList = new System.Collections.ArrayList[5];
        dataList[0] = new System.Collections.ArrayList();
        dataList[1] = new System.Collections.ArrayList();
        dataList[2] = new System.Collections.ArrayList();
        dataList[3] = new System.Collections.ArrayList();
        dataList[4] = new System.Collections.ArrayList();
        // isRecording is still false here, so this only sets isActive, and FixedUpdate idles until
        // a recording or playback starts.
        stopRecording();

    }


    private void startPlayback()
    {
        aPointer = 0;
        isActive = true;
        isRecording = false;
        isReplaying = true;
        foreach (ArrayList a in dataList)
        {
            if (a.Count > 0)
            {
                // CopyData appends and intData is not cleared first, so takes join in slot order
                // after whatever intData already held.
                CopyData(intData, a);
            }
        }
        totalData = intData.Count;
        if (totalData > 0)
        {
            // aPointer is 0 and FixedUpdate increments before reading, so this shows sample 0 and
            // the first physics step applies sample 1.
            snap = (snapShot)intData[aPointer];
            transform.position = snap.pos;
            transform.eulerAngles = snap.rot;
        }
        print("Total: " + totalData);

    }

    void stopPlayBack() {
        isActive = false;
        isRecording = false;
        isReplaying = false;
    }

    public void startRecording()
    {
        // Counts stopped takes, not filled slots; only the working buffer is cleared.
        if (totalSnapCount < 5)
        {
            intData.Clear();                        
            isActive = true;
            isRecording = true;            
        }
    }

    public void stopRecording()
    {
        if (isRecording)
        {
            // An empty slot is used first, and clearing intData afterwards makes the pass below
            // skip.
            foreach (ArrayList a in dataList)
            {
                if (a.Count == 0)
                {
                    a.Clear();
                    CopyData(a, intData);
                    intData.Clear();
                    break;
                }
            }            
            // Reached only when all five slots hold data: the take overwrites the first slot
            // shorter than it, or is dropped if none is shorter.
            if (intData.Count > 0)
            {
                foreach (ArrayList a in dataList)
                {
                    if (a.Count < intData.Count)
                    {
                        a.Clear();
                        CopyData(a, intData);
                        break;
                    }
                }                
            }
            // Incremented for every stopped take, including dropped or empty ones.
            totalSnapCount++;
        }        
        isActive = true;
        isRecording = false;
    }

    private void CopyData(ArrayList arrayTo, ArrayList arrayFrom)
    {
        for (int i = 0; i < arrayFrom.Count; i++)
        {
            arrayTo.Add( (snapShot)arrayFrom[i] );
        }
    }

    private void FixedUpdate()
    {
        if (!isActive) return;

        if (isRecording)
        {
            snapShot s = new snapShot();
            s.pos = transform.position;
            s.rot = transform.eulerAngles;
            s.carSpeed = GameController.GetInstance().GetPlayer().MySpeed;
            intData.Add(s);
        }
        else if(isReplaying)
        {
            aPointer++;
            if (aPointer < totalData)
            {
                snap = (snapShot)intData[aPointer];
                // Vector3.Slerp clamps t to 0..1, so once Time.time passes one second this lands
                // exactly on the sample.
                transform.position = Vector3.Slerp(transform.position, snap.pos, Time.time);
                transform.eulerAngles = Vector3.Slerp(transform.eulerAngles, snap.rot, Time.time);
                GameController.GetInstance().GetPlayer().MySpeed = snap.carSpeed;
                // With 100 samples this fires at aPointer 70 and again at 100, where the skiped
                // flag turns the second call into a no-op if the first found a TouchToSkip.
                if (aPointer == totalData - 30) EndOfReplay();
            }
            else {                               
                // Stops all FixedUpdate work; isReplaying stays true.
                isActive = false;
                EndOfReplay();
            }
        }

        
    }

    void EndOfReplay() {
        TouchToSkip obj = (TouchToSkip)FindObjectOfType(typeof(TouchToSkip));        
        if (obj != null && !skiped)
        {
            skiped = true;
            obj.SendMessage("Skip");
            print("Play Back Done....");
        }
    }
}



/// <summary>
/// One physics step's recorded sample.
/// </summary>
public class snapShot
{
    public Vector3 pos;
    public Vector3 rot;
    public float carSpeed;
}
