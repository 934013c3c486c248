/*
 * Shows a ward on the circle's edge, facing the player, after the player bumps the shield. It
 * hides wardHideDelay seconds after the latest hit. While shown, Update moves it every frame
 * toward the player's bearing from the centre. With debugAlwaysShowWard set, the ward shows from
 * Awake and no hide is ever scheduled.
 */
using UnityEngine;

public class StoneCircleWard : MonoBehaviour
{
    [SerializeField] private bool debugAlwaysShowWard;

    [SerializeField] private Transform player;
    [SerializeField] private GameObject ward;
    [SerializeField] private float wardHideDelay;
    [SerializeField] private float wardOffsetBehindShield;

    private CapsuleCollider _capsuleCollider;
    private bool _wardActive;

    private void Awake()
    {
        _capsuleCollider = GetComponent<CapsuleCollider>();
        if (debugAlwaysShowWard)
        {
            ShowWard();
        }
        else
        {
            HideWard();
        }
    }

    void Update()
    {
        if (_wardActive)
        {
            PositionWard();
        }
    }

    private void HideWard()
    {
        SetWardActive(false);
    }

    public void PlayerShieldHit()
    {
        // Cancelling the pending hide restarts the delay, so repeated bumps keep the ward visible.
        CancelInvoke(nameof(HideWard));
        ShowWard();
        if (!debugAlwaysShowWard)
        {
            Invoke(nameof(HideWard), wardHideDelay);
        }
    }

    private void PositionWard()
    {
        // The vector from the centre to the player is capped at the scaled radius minus the
        // offset. With radius 10 and offset 1, the ward sits 9 units toward a player outside the
        // circle. For a closer player, it sits at the player's horizontal position.
        var rawWardDirection = Vector3.ClampMagnitude(
            player.position - transform.position,
            (_capsuleCollider.radius * transform.localScale.x) - wardOffsetBehindShield);
        var wardPosition = transform.position + rawWardDirection;
        wardPosition.y = ward.transform.position.y;

        ward.transform.position = wardPosition;
        ward.transform.rotation = Quaternion.LookRotation(rawWardDirection);
    }

    private void SetWardActive(bool active)
    {
        // This flag gates Update, so a hidden ward isn't repositioned.
        _wardActive = active;
        ward.SetActive(active);
    }

    private void ShowWard()
    {
        CancelInvoke(nameof(HideWard));
        SetWardActive(true);
    }
}
