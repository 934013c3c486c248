/*
 * Animator state behaviour that overrides nothing, so it adds no behaviour.
 */
using UnityEngine;

public class SFB_DragonGroundToFly : StateMachineBehaviour
{
}
