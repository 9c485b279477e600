// Stand-in for UnityEngine.ExecuteInEditMode (Unity can't be had here): there is no editor, so it
// changes nothing.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute
    {
    }
}
