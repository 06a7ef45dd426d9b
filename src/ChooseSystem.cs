/*
 * A carousel of the objects in mz. Start records their starting positions as fixed slots in pz.
 * The left and right buttons count pending steps in Direction, and one coroutine per direction
 * moves each object to its neighbouring slot, then rotates mz so index i again sits at slot i.
 * Further clicks in the same direction queue steps and shorten the smoothing time; a click the
 * other way trims the queue to the current step.
 */
using UnityEngine;
using System.Collections;

using System.Collections.Generic;
public class ChooseSystem : DALLETROBase
{

    public ChooseSystem()
    {

    }
    public GameObject[] mz = new GameObject[5];
    Vector3[] pz,v;
    public int Direction;
    public float time=0.1f;
    // Use this for initialization
    void Start ()
    {
        pz = new Vector3[mz.Length];
        v = new Vector3[mz.Length];
        ChoosePageSceneHandle.MapUpper = false;
        for (int i = 0; i < mz.Length; i++)
        {
            pz[i] = mz[i].transform.position;
        }
    }
	
	// Update is called once per frame
	void Update ()
    {

	}
    public void LeftButton()
    {
        // While moving right, a left click trims the pending right steps to one, so the carousel
        // stops after the current step.
        if (Direction > 0)
        {
            Direction = 1;
        }
        else
        {
            Direction--;

            // Only the first queued step starts the coroutine; later clicks just deepen Direction,
            // which the running loop reads.
            if (Direction == -1)
                StartCoroutine(toLeft());
        }
    }
    IEnumerator toLeft()
    {
        while (Direction < 0)
        {
            int Done = 0;
            for (int i = 0; i < mz.Length; i++)
            {
                Vector3 tt = pz[(int)vc.Ring(i - 1, 0, pz.Length - 1)];
                bool near = Vector3.Distance(mz[i].transform.position, tt) < 0.1f;
                // Object 0 would slide across the whole row, so it is snapped straight to its
                // target instead.
                if (i - 1 < 0)
                {
                    mz[i].transform.position = tt;
                }
                else
                {
                    // Queued steps run faster. With time 0.1 and Direction -3, the smoothing time
                    // is 0.1 / 3 ≈ 0.033 s.
                    mz[i].transform.position = Vector3.SmoothDamp(mz[i].transform.position, tt, ref v[i], time / -Direction);
                    if (near)
                    {
                        mz[i].transform.position = tt;
                    }
                }
                    
                if (near)
                    Done++;
            }
            // Once every object is within 0.1 of its target, mz is shifted left by one, the old
            // first moving to the end, and one queued step is consumed.
            if (Done >= pz.Length)
            {
                GameObject m0 = mz[0];
                for (int i = 0; i < mz.Length - 1; i++)
                {
                    mz[i] = mz[i + 1];
                }
                mz[mz.Length - 1] = m0;
                Direction++;
            }
            yield return new WaitForEndOfFrame();
        }
    }
    public void RightButton()
    {

        if (Direction < 0)
        {
            Direction = -1;
        }
        else
        {
            Direction++;
            if (Direction == 1)
                StartCoroutine(toRight());
        }
    }
    IEnumerator toRight()
    {
        while (Direction > 0)
        {
            int Done = 0;
            for (int i = 0; i < mz.Length; i++)
            {
                Vector3 tt = pz[(int)vc.Ring(i + 1, 0, pz.Length - 1)];
                bool near = Vector3.Distance(mz[i].transform.position, tt) < 0.1f;
                // Mirror of the left move: the last object is the one snapped across the row.
                if (i >= mz.Length - 1)
                {
                    mz[i].transform.position = tt;
                }
                else
                {
                    mz[i].transform.position = Vector3.SmoothDamp(mz[i].transform.position, tt, ref v[i], time / Direction);
                    if (near)
                    {
                        mz[i].transform.position = tt;
                    }
                }
                if (near)
                    Done++;
            }
            // Shifts mz right by one, the last moving to the front, so indices match slots again
            // before the next step.
            if (Done >= pz.Length)
            {
                GameObject mL = mz[mz.Length - 1];
                for (int i = mz.Length - 1; i > 0; i--)
                {
                    mz[i] = mz[i - 1];
                }
                mz[0] = mL;
                Direction--;
            }
            yield return new WaitForEndOfFrame();

        }
    }
}
