/*
 * Delivers mission instructions and runs a scripted sniper-camera sequence. The last enabled
 * instance is exposed through the static instance property. Each instruction ID in a list is sent
 * as ShowInstruction up the hierarchy from this object's parent, with no receiver required. The
 * ground sequence also locks player controls, which stay locked until UnLockControls is called.
 */
using UnityEngine;
using System.Collections;

public class GHQCommunication : MonoBehaviour {

    public Instruction[] ground_instructions;
    public Instruction[] heli_instructions;
    public static GHQCommunication instance { get; private set; }

    void OnEnable()
    {
        instance = this;
    }

    public void UpdateGroundInstructionQueue()
    {
        foreach (Instruction instruction in ground_instructions)
        {
                transform.parent.SendMessageUpwards("ShowInstruction", instruction.instructionID, SendMessageOptions.DontRequireReceiver);
        }
        InputControl.instance.lockControls = true;

        // The sniper camera component is enabled immediately, but its animator's "sniperShow" flag
        // is set only 27 s later.
        Invoke("SniperCamera", 27);
        BeforeSniperCamera();
    }

    public void UpdateHeliInstructionQueue()
    {


        foreach (Instruction instruction in heli_instructions)
        {

            transform.parent.SendMessageUpwards("ShowInstruction", instruction.instructionID, SendMessageOptions.DontRequireReceiver);
        }

    }

    IEnumerator Delay(float d)
    {
        yield return new WaitForSeconds(d);
    }

    void SniperCamera()
    {

        GameObject go = GameObject.FindGameObjectWithTag("SniperCamera");
        go.GetComponent<Animator>().SetBool("sniperShow", true);

    }

    void BeforeSniperCamera()
    {

        GameObject go = GameObject.FindGameObjectWithTag("SniperCamera");
        go.GetComponent<Camera>().enabled = true;

    }

    public void UnLockControls()
    {
        InputControl.instance.lockControls = false;
    }

    public void PauseGHQ(bool pause)
    {
        if(transform.parent)
            transform.parent.SendMessage("GamePaused", pause, SendMessageOptions.DontRequireReceiver);
    }
}
