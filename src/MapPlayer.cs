/*
 * Walks a map marker along a route of MapSpot nodes. Search asks MapSearcher for the shortest
 * chain of Neighbor links to a clicked spot and stores it in Targetz. Update then moves toward
 * TargetSpot and steps MoveIndex to the next spot each time one is reached. MapSearcher is a
 * depth-first search that keeps the shortest path found so far.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapPlayer : DALLETROBase {
    public MapSpot TargetSpot;
    public List<MapSpot> Targetz;
    public int MoveIndex;
    public float Speed = 1;
    public AudioClip walkClip, WrongTry;
    public MapInfomation aMapInfomation;
    public GameObject InfomationBox;
    public GameObject Arch;
    // Use this for initialization
    void Start () {
        if (TargetSpot)
        {
            TargetSpot.ShowSpotInfomation();
        }
    }
    public void Look(MapSpot spot)
    {
        aMapInfomation.Set(spot);
    }
	// Update is called once per frame
	void Update ()
    {
        if (TargetSpot)
        {
            transform.position = Vector3.MoveTowards(
                transform.position,
                TargetSpot.transform.position,
                Speed * t.delta
                );
            // Exact position equality works here because MoveTowards stops on the target instead
            // of overshooting it.
            if (object.Equals(transform.position, TargetSpot.transform.position))
            {
                MoveIndex = vc.Lock(MoveIndex + 1, 0, Targetz.Count);
                if (MoveIndex < Targetz.Count)
                {
                    TargetSpot = Targetz[MoveIndex];
                }
            }
        }
    }
    public void Search(MapSpot NewTarget)
    {
        MapSearcher aMapSearcher = new MapSearcher();
        // A MoveIndex below Targetz.Count means the player is still between spots of the old
        // route.
        bool haveNewTarget = (MoveIndex != Targetz.Count);
        bool findWay = false;
        if (haveNewTarget)
        {
            if (MoveIndex == 0)
            {
                TargetSpot = Targetz[MoveIndex];
            }
            else
            {
                // Compares path lengths from the new target back to the spot ahead and the spot
                // behind; if the spot ahead is farther, the walk restarts from the spot behind.
                int nowCount = aMapSearcher.Search(NewTarget, Targetz[MoveIndex], out findWay).Count;
                int lastCount = aMapSearcher.Search(NewTarget, Targetz[MoveIndex - 1], out findWay).Count;
                if (nowCount > lastCount)
                {
                    TargetSpot = Targetz[MoveIndex - 1];
                }
                else
                {
                    TargetSpot = Targetz[MoveIndex];
                }
            }
        }
        var wayFromLast = aMapSearcher.Search(TargetSpot, NewTarget, out findWay);
        // When no way is found, Targetz and MoveIndex keep their old values.
        if (findWay)
        {
            MoveIndex = 0;
            Targetz = wayFromLast;
            TargetSpot = Targetz[MoveIndex];
        }
    }
}

class MapSearcher
{
    List<MapSpot> Path;
    List<MapSpot> BlockWay;
    List<MapSpot> PerfactPath;
    int SmallestDistance;
    public MapSearcher()
    {
    }
    /// <summary>
    /// When Start equals Target, a one-spot path is returned; otherwise an empty result means no
    /// way, which is reported through FindWay.
    /// </summary>
    public List<MapSpot> Search(MapSpot Start, MapSpot Target,out bool FindWay)
    {
        SmallestDistance = int.MaxValue;
        Path = new List<MapSpot>();
        BlockWay = new List<MapSpot>();
        PerfactPath = new List<MapSpot>();
        if (Start == Target)
        {
            Path.Add(Start);
            FindWay=true;
            return Path;
        }
        Way(Start, Target);
        Path = PerfactPath;
        FindWay = Path.Count > 0;
        return Path;
    }
    void Way(MapSpot Dot, MapSpot Target)
    {
        if (
            Path.Contains(Dot) ||
            BlockWay.Contains(Dot)
            )
        {
            return;
        }
        Path.Add(Dot);
        // Any partial path already as long as the best one is cut. With A linking to B and C, B
        // linking to C, and C as the target, A-B-C is recorded first with length 3, and A-C then
        // replaces it with length 2.
        if (Path.Count < SmallestDistance)
        {
            if (Dot == Target)
            {
                SmallestDistance = Path.Count;
                PerfactPath = new List<MapSpot>();
                PerfactPath.AddRange(Path);
                Path.Remove(Dot);
                return;
            }
            else
            {
                if (Dot.Neighbor.Length == 0)
                {
                    BlockWay.Add(Dot);
                }
                else
                {
                    foreach (MapSpot i in Dot.Neighbor)
                    {
                        Way(i, Target);
                    }
                }
            }
        }
        Path.Remove(Dot);
    }
}
