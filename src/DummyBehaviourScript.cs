/*
 * A component whose Start and Update have empty bodies, so attaching it changes nothing.
 */
using UnityEngine;

public class DummyBehaviourScript : MonoBehaviour
{
    private void Start()
    {

    }

    private void Update()
    {
    }
}
