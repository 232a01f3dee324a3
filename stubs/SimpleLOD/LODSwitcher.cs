// Stand-in for the level-of-detail package's switcher (LODSwitcher): the level is the number of
// switch distances that the object's distance to the main camera has reached.
using UnityEngine;

public class LODSwitcher : MonoBehaviour
{
    public float[] lodDistances = new float[0];

    public int GetLODLevel()
    {
        float distance = Vector3.Distance(transform.position, Camera.main.transform.position);
        int level = 0;
        foreach (float d in lodDistances)
            if (distance >= d) level++;
        return level;
    }
}
