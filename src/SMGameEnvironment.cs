/*
 * Empty class; GameSceneManager holds a private field of this type.
 */
using UnityEngine;

public class SMGameEnvironment
{
}
