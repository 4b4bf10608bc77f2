using System.Collections.Generic;
using UnityEngine;

public class AtlasItem : MonoBehaviour
{
    public Dictionary<string, string> data=new Dictionary<string, string>();
    // Start is called before the first frame update
    void Start()
    {
        // The indexer throws KeyNotFoundException if "name" was not filled in before Start.
        Debug.Log(data["name"]);
    }
}
