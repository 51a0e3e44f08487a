/*
 * Switches a Cannon's trigger on a timed schedule. On enable it sets the starting trigger state,
 * waits startDelay, then flips the trigger after each triggerTime interval in turn. After each
 * pass it forces the trigger on, and passes repeat while loop is set.
 */
using UnityEngine;
using System.Collections;

public class TimeTriggerController : MonoBehaviour {

    public float[] triggerTime;
    public float startDelay;
    public bool loop;
    public bool startTriggerOn = true;
    private Cannon cannon;

	void OnEnable () {
        print("Starting");
        cannon = GetComponent<Cannon>(); // this class will control an cannon
        StartCoroutine(triggerController());
	}



    IEnumerator triggerController()
    {
        if(startTriggerOn)
        {
            if(!cannon.isTriggerOn)
                cannon.triggerOn();
        }
        else
        {
            cannon.triggerOff();
        }
        yield return new WaitForSeconds(startDelay);
        do
        {
            for (int i = 0; i < triggerTime.Length; i++)
            {
                yield return new WaitForSeconds(triggerTime[i]);
                if (cannon.isTriggerOn)
                    cannon.triggerOff();
                else
                    cannon.triggerOn();
            }

            // Each pass ends with the trigger on, whatever an odd number of flips left behind.
            if (!cannon.isTriggerOn)
                cannon.triggerOn();
        
        } while (loop && triggerTime.Length > 0);
    }

    void OnDisable()
    {
        // Turns the trigger off and stops the schedule, so re-enabling starts again from the
        // beginning.
        cannon.triggerOff();
        StopAllCoroutines();
    }
}
