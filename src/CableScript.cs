/*
 * Each frame draws a LineRenderer at z 25 through the first three Positions, lowering both ends by
 * 0.25. The point count follows Positions.Length, but only indices 0 to 2 are set, so Positions
 * must hold at least three transforms.
 */
using UnityEngine;

public class CableScript : MonoBehaviour
{
    private LineRenderer Cable;

    public Transform[] Positions;

    void Start()
    {
        Cable = GetComponent<LineRenderer>();
    }

    void Update()
    {
        Cable.positionCount = Positions.Length;
        Cable.SetPosition(0, new Vector3(Positions[0].position.x, Positions[0].position.y - 0.25f, 25));
        Cable.SetPosition(1, new Vector3(Positions[1].position.x, Positions[1].position.y, 25));
        Cable.SetPosition(2, new Vector3(Positions[2].position.x, Positions[2].position.y - 0.25f, 25));
    }
}
