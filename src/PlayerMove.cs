/*
 * Moves the object along x at one unit per second, to the right by default. When toRight is false
 * it mirrors its scale in Start and moves left, so toRight must be set before Start runs.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    public bool toRight = true;
    private void Start()
    {
        if (!toRight)
        {
            transform.localScale = new Vector3(-1, 1, 1);
        }
    }
    private void Update()
    {
        if (toRight)
        {
            transform.position += new Vector3(1 * Time.deltaTime, 0, 0);
        }
        else
        {
            transform.position += new Vector3(-1 * Time.deltaTime, 0, 0);
        }
    }
}
