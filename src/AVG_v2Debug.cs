/*
 * Shows each object sent to log at the top of an InputField, newest first, so it can receive
 * AVG_v2's print messages.
 */
using UnityEngine;
using UnityEngine.UI;

public class AVG_v2Debug : MonoBehaviour
{
    public InputField logger;
    void Start()
    {
        
    }

    void Update()
    {
        
    }

    public void log(object obj)
    {
        logger.text = obj.ToString()+"\n"+logger.text;
    }
}
