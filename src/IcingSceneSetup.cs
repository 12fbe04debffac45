/*
 * Scene setup for icing, identical to RevealingSceneSetup.
 */
using System.Security;
using UnityEngine;

public class IcingSceneSetup : RevealingSceneSetup
{
}
