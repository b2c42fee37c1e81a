/*
 * Marker attribute with no data, allowed only on methods, and placed on hand-instrumented methods.
 */
using System;

[AttributeUsage(AttributeTargets.Method)]
public class NeverProfileMethod : Attribute { }
