using System;
using UnityEngine;

/// <summary>
/// An empty MonoBehaviour with no fields or callbacks, so attaching it adds no behaviour.
/// </summary>
[Serializable]
public class library : MonoBehaviour
{
}
