/*
 * Animator state behaviour with no overrides, so it changes nothing when attached.
 */
using UnityEngine;

public class TestScript : StateMachineBehaviour
{
}
