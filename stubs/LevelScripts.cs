// Stand-ins for a level's flight, collision, mission-timer and checkpoint scripts, which are not in this
// repository: only the static flags that the game's scripts read, set by a run or a test as those scripts
// would. Nothing flies here.
using UnityEngine;

public class HeliController : MonoBehaviour
{
	public static bool islanded_Success;         // the aircraft has taken off from its landing place
}

public class collisionDetect : MonoBehaviour
{
	public static bool isWaterDetected;          // the aircraft hit water
	public static bool environment_collision;    // the aircraft hit the terrain
}

public class plane_activator : MonoBehaviour
{
	public static bool is_missionTimeOver;       // the mission timer ran out
}

public class destroy_this : MonoBehaviour
{
	public static int CheckPoint_counter;        // checkpoints flown through
}
