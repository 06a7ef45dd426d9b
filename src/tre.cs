/*
 * Reads and writes parts of one Transform held in a static field. All callers share that field, so
 * Set must be called first, and a Set elsewhere redirects every later call. Single-axis setters
 * rebuild the whole Vector3 and keep the other two axes.
 */
using UnityEngine;

public class tre
{
    /// <summary>
    /// Null until Set is called. Every member below goes through it.
    /// </summary>
    private static Transform t;
    public static void Set(Transform tIn)
    {
        t = tIn;
    }

    //localPosition
    public static Vector3 LocalPos
    {
        get
        {
            return t.localPosition;
        }
        set
        {
            t.localPosition = value;
        }
    }
    /// <summary>
    /// Transform vectors are returned by value, so one axis cannot be assigned directly. Each
    /// setter below writes a new vector built from the current values.
    /// </summary>
    public static float xLocalPos
    {
        get
        {
            return t.localPosition.x;
        }
        set
        {
            // Reads localPosition again for y and z, so a change made earlier in the same frame is
            // kept.
            t.localPosition = new Vector3(value, t.localPosition.y, t.localPosition.z);
        }
    }
    public static float yLocalPos
    {
        get
        {
            return t.localPosition.y;
        }
        set
        {
            t.localPosition = new Vector3(t.localPosition.x, value, t.localPosition.z);
        }
    }
    public static float zLocalPos
    {
        get
        {
            return t.localPosition.z;
        }
        set
        {
            t.localPosition = new Vector3(t.localPosition.x, t.localPosition.y, value);
        }
    }

    //position
    public static Vector3 Pos
    {
        get
        {
            return t.position;
        }
        set
        {
            t.position = value;
        }
    }
    /// <summary>
    /// World space, unlike xLocalPos. For a child of a moved or scaled parent, the two differ.
    /// </summary>
    public static float xPos
    {
        get
        {
            return t.position.x;
        }
        set
        {
            t.position = new Vector3(value, t.position.y, t.position.z);
        }
    }
    public static float yPos
    {
        get
        {
            return t.position.y;
        }
        set
        {
            t.position = new Vector3(t.position.x, value, t.position.z);
        }
    }
    public static float zPos
    {
        get
        {
            return t.position.z;
        }
        set
        {
            t.position = new Vector3(t.position.x, t.position.y, value);
        }
    }

    //localScale
    public static Vector3 LocalScale
    {
        get
        {
            return t.localScale;
        }
        set
        {
            t.localScale = value;
        }
    }
    /// <summary>
    /// Relative to the parent. The world size also depends on the parent's scales.
    /// </summary>
    public static float xLocalScale
    {
        get
        {
            return t.localScale.x;
        }
        set
        {
            t.localScale = new Vector3(value, t.localScale.y, t.localScale.z);
        }
    }
    public static float yLocalScale
    {
        get
        {
            return t.localScale.y;
        }
        set
        {
            t.localScale = new Vector3(t.localScale.x, value, t.localScale.z);
        }
    }
    public static float zLocalScale
    {
        get
        {
            return t.localScale.z;
        }
        set
        {
            t.localScale = new Vector3(t.localScale.x, t.localScale.y, value);
        }
    }

    //Angle
    public static Vector3 Angle
    {
        get
        {
            return t.eulerAngles;
        }
        set
        {
            t.eulerAngles = value;
        }
    }
    /// <summary>
    /// eulerAngles is read back in the 0..360 range, so setting -30 reads back as 330.
    /// </summary>
    public static float xAngle
    {
        get
        {
            return t.eulerAngles.x;
        }
        set
        {
            t.eulerAngles = new Vector3(value, t.eulerAngles.y, t.eulerAngles.z);
        }
    }
    public static float yAngle
    {
        get
        {
            return t.eulerAngles.y;
        }
        set
        {
            t.eulerAngles = new Vector3(t.eulerAngles.x, value, t.eulerAngles.z);
        }
    }
    /// <summary>
    /// Replaces the Z angle outright. RotateZ instead adds to the current rotation.
    /// </summary>
    public static float zAngle
    {
        get
        {
            return t.eulerAngles.z;
        }
        set
        {
            t.eulerAngles = new Vector3(t.eulerAngles.x, t.eulerAngles.y, value);
        }
    }

    //其他常用的
    public static void MoveInWorld(Vector3 v)
    {
        // Moves along the world axes, whatever the object's rotation.
        t.Translate(v, Space.World);
    }

    public static void MoveInSelf(Vector3 v)
    {
        // Moves along the object's own axes, so a rotated object moves where it faces.
        t.Translate(v, Space.Self);
    }

    public static void RotateAngle(Vector3 v)
    {
        // Rotate without a Space argument turns about the object's own axes.
        t.Rotate(v);
    }
    public static void RotateZ(float zAngle)
    {
        t.Rotate(0, 0, zAngle);
    }
}
