// Stand-in for UnityEngine.SerializeField (Unity 4 engine API): a marker attribute.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }
}
