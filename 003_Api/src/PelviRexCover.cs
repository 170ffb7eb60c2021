/*
 * Shows or hides its own GameObject on request; hiding also writes a debug log line.
 */
using UnityEngine;

public class PelviRexCover : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    public void hidden()
    {
        gameObject.SetActive(false);
        Debug.Log("jsdghjsdhs");
    }

    public void showLoading()
    {
        gameObject.SetActive(true);
    }

    public void doNothing()
    {

    }
}
