using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// the card pool of a table, on the object named "goPoolCards": TUPhom takes its cards from here and gives them back
public class PoolCards : MonoBehaviour
{
    List<GameObject> poolList = new List<GameObject>();

    // a card put back earlier, or null when there is none (TUPhom then makes one from its prefab)
    public GameObject useObjectInPool()
    {
        if (poolList.Count > 0)
        {
            GameObject goResult = poolList[0];
            poolList.RemoveAt(0);
            goResult.SetActive(true);
            return goResult;
        }
        else
        {
            return null;
        }
    }

    public void returnPool(GameObject goChild)
    {
        poolList.Add(goChild);
        moveChild2Parent(goChild, gameObject, new Vector3(0, 0, 0));
        goChild.SetActive(false);
    }

    // parent changes now, the position on the next frame (after the new parent's layout)
    public void moveChild2Parent(GameObject goChild, GameObject goParent, Vector3 pos)
    {
        StartCoroutine(setPositionAgain(goChild, pos));
        goChild.transform.parent = goParent.transform;
    }

    IEnumerator setPositionAgain(GameObject gochild, Vector3 pos)
    {
        yield return null;
        gochild.transform.localPosition = pos;
    }
}
