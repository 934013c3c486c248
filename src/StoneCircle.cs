/*
 * At Start, places numberOfStones stones, each picked at random from stones, evenly spaced around
 * a ring just inside the scaled radius of this object's CapsuleCollider. Each stone gets random
 * angle jitter, an inward inset and a random yaw. Stones are created at the scene root, at this
 * object's height.
 */
using System.Collections.Generic;
using UnityEngine;

public class StoneCircle : MonoBehaviour
{
    [SerializeField] private float insetFromCirclePerimeter;
    [SerializeField] private float insetFudge;
    [SerializeField] private int numberOfStones = 10;
    [SerializeField] private float spreadFudge;
    [SerializeField] private List<GameObject> stones;

    private CapsuleCollider capsuleCollider;

    void Start()
    {
        capsuleCollider = GetComponent<CapsuleCollider>();
        PlaceStoneCircle();
    }

    private float GetArbitraryDistanceFromCenter()
    {
        // With radius 10, inset 1 and fudge 2, the distance lands between 7 and 9.
        return GetStoneCircleRadius() - insetFromCirclePerimeter - (Random.value * insetFudge);
    }

    private Vector3 GetPositionOnEdgeOfUnitCircle(float angle)
    {
        return Quaternion.Euler(0, angle, 0) * Vector3.forward;
    }

    private float GetStoneCircleRadius()
    {
        return capsuleCollider.radius * transform.localScale.x;
    }

    private void PlaceStoneCircle()
    {
        // 10 stones gives 36° spacing. Jitter only adds 0 to spreadFudge degrees, never subtracts.
        var degreesApart = 360f / numberOfStones;
        for (var i=0; i<numberOfStones; i++)
        {
            PlaceStone(degreesApart * i);
        }


    }

    private void PlaceStone(float rawAngle)
    {
        var angle = rawAngle + (Random.value * spreadFudge);
        var spawnPoint = GetPositionOnEdgeOfUnitCircle(angle);
        spawnPoint *= GetArbitraryDistanceFromCenter();
        // Integer Range excludes the max, so every index in the list can be picked. An empty list
        // throws when indexed.
        var stonePicker = Random.Range(0, stones.Count);
        var stone = Instantiate(stones[stonePicker]);
        stone.transform.position = transform.position + spawnPoint;
        stone.transform.rotation = Quaternion.AngleAxis(Random.value * 360, Vector3.up);
    }
}
