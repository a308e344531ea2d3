/*
 * Finds this object's index among the children of Right_Hand_Acc by matching names, then activates
 * the child at that same index under Left_Hand_Acc.
 */
using UnityEngine;

public class turnOnOtherHand : MonoBehaviour {

    // Use this for initialization

    int itemLoc;
	public virtual void Start () {

   

        GameObject handTransf = GameObject.Find("Left_Hand_Acc");
        GameObject handParentTransf = GameObject.Find("Right_Hand_Acc");
    
    
        // If no name matches, itemLoc stays 0 and the first child is used; if several match, the
        // last one wins.
        for (int i=0; i< handParentTransf.transform.childCount;i++)
        if(handParentTransf.transform.GetChild(i).gameObject.name == gameObject.name)
            itemLoc = i;
        



    handTransf.transform.GetChild(itemLoc).gameObject.SetActive(true);

    }
	
	// Update is called once per frame
	public virtual void Update () {
	
	}

    public virtual void Main()
    {
    }
}
