// Stand-in for the platformer character motor, which no registry serves and which would outgrow
// its only caller: the moving platform's contact callback names its type and calls no member.
using UnityEngine;

public class PlatformerMotor2D : MonoBehaviour
{
}
