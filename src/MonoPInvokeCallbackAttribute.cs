/*
 * Defines an attribute that takes a delegate Type and discards it, so it only marks methods.
 */
using System;

public sealed class MonoPInvokeCallbackAttribute : Attribute
{
    public MonoPInvokeCallbackAttribute(Type type) { }
}
