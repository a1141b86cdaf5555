// Stand-ins for the camera-follow scripts: the game's scripts only switch them on and off, so they are
// empty; no camera moves here.
using UnityEngine;

public class SmoothFollow : MonoBehaviour { }

public class SmoothLookAt : MonoBehaviour { }
