/*
 * At start, turns this object's children into an ordered list of points and adds it to the current
 * level: the four air kinds go to the air list, every other kind to the road list.
 */
using UnityEngine;

public class ThePath : MonoBehaviour
{
    [SerializeField]
    private TheLevel.MY_PATH m_ePath;

    void Start()
    {
        TheLevel.ROAD _tmpRoad = new TheLevel.ROAD();
        _tmpRoad.RoadName = m_ePath.ToString().ToUpper();
        _tmpRoad.RoadTyle = m_ePath;
        // Child order is point order; the level reads the first two points, so a path it uses
        // needs at least two children.
        int numchild = transform.childCount;
        _tmpRoad.RoadArrayPos = new Vector2[numchild];
        for (int i = 0; i < numchild; i++)
        {
            _tmpRoad.RoadArrayPos[i] = transform.GetChild(i).position;
        }

        if (_tmpRoad.RoadTyle == TheLevel.MY_PATH.Air_1 || _tmpRoad.RoadTyle == TheLevel.MY_PATH.Air_2 || _tmpRoad.RoadTyle == TheLevel.MY_PATH.Air_3 || _tmpRoad.RoadTyle == TheLevel.MY_PATH.Air_4)
        {
            TheLevel.Instance.LIST_AIR_PATH.Add(_tmpRoad);
        } else
        {
            TheLevel.Instance.LIST_ROAD_PATH.Add(_tmpRoad);
        }
    }
}
