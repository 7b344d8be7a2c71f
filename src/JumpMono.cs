/*
 * Collision handler subclass that adds no behavior of its own.
 */
using UnityEngine.UI;
using UnityEngine.Assertions;
using UnityEngine;

public class JumpMono : CollisionHandler
{

}
