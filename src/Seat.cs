/*
 * Board slot at Point that holds the TouchIcon on it; SomethingOne is set by any 2D trigger entry
 * and cleared by any exit.
 */
using UnityEngine;

public class Seat : DALLETROBase
{

	public HexagonPoint Point;

	TouchIcon on;
	public TouchIcon On {
		get{ return on; }
		set{ on = value; }
	}

	public bool Empty { get { return On == null; } }

	public bool SomethingOne;

	void Start ()
	{
	}

	void Update ()
	{
	}
    void OnTriggerEnter2D()
    {
        SomethingOne = true;
    }

    void OnTriggerExit2D()
    {
        SomethingOne = false;
    }
}
