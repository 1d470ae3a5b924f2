// Stand-in for Unity's engine (UnityEngine): Attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class PropertyAttribute : Attribute { }
/// <summary>
/// Unity keeps min and max in fields; this stub drops them.
/// </summary>
public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
public sealed class SerializeField : Attribute { }
public sealed class HideInInspector : Attribute { }
public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
