// Stand-in for the MouseOrbitImproved orbit-camera script: CamFollow only switches it on and off.
using UnityEngine;

public class MouseorbitImproved : MonoBehaviour { }
