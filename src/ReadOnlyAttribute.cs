/*
 * An empty PropertyAttribute with no data, so applying it only tags a field.
 */
using UnityEngine;

public class ReadOnlyAttribute : PropertyAttribute
{

}
