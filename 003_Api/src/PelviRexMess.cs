using System;
using UnityEngine;

// the message popup every scene shows its notices in
public class PelviRexMess : PelviRexPopup<PelviRexMess>
{
    public GameObject lblMess;

    public void setText(String texts)
    {
        lblMess.GetComponent<UILabel>().text = texts;
        gameObject.SetActive(true);
    }
}
