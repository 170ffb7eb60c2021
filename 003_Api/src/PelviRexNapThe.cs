using UnityEngine;

// the top-up (nap the) popup: each scene adds it in Start and shows it from its "nap" button
public class PelviRexNapThe : PelviRexPopup<PelviRexNapThe>
{
    public void setShow()
    {
        gameObject.SetActive(true);
    }
}
