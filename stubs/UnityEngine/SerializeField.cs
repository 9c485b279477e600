// Stand-in for UnityEngine.SerializeField (Unity can't be had here): a private field so marked is
// copied by Instantiate.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
