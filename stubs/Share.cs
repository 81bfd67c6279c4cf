// Stand-in for the phone's share sheet: it logs that the sheet opened.
using UnityEngine;

public class Share : MonoBehaviour
{
    public void CallToShareMethod()
    {
        Debug.Log("Share: share sheet opened");
    }
}
