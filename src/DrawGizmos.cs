/*
 * In the Unity editor, while this object is selected, draws connected line segments through the
 * positions of its parent's children in sibling order, in the color picked by m_eColor.
 */
using UnityEngine;

public class DrawGizmos : MonoBehaviour
{
    public enum COLOR { Blue, White, Gray, Red};
    public COLOR m_eColor;
    private Transform _parent;
    private void OnDrawGizmosSelected()
    {
        _parent = transform.parent;
        // Stopping at childCount - 1 keeps GetChild(i + 1) in range: three children give segments
        // 0 to 1 and 1 to 2, and a single child draws nothing.
        for (int i=0; i < _parent.childCount - 1; i++)
        {
            switch (m_eColor)
            {
                case COLOR.Blue:
                    Gizmos.color = Color.blue;
                    break;
                case COLOR.White:
                    Gizmos.color = Color.white;
                    break;
                case COLOR.Gray:
                    Gizmos.color = Color.gray;
                    break;
                case COLOR.Red:
                    Gizmos.color = Color.red;
                    break;
            }
            
            Gizmos.DrawLine(_parent.GetChild(i).position, _parent.GetChild(i + 1).position);
        }
    }
}
