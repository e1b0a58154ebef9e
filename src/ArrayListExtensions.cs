/*
 * Copies a non-generic ArrayList into a typed List<T> in its original order, presizing the list to
 * the source count.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public static class ArrayListExtensions
{
    public static List<T> ToList<T>(this ArrayList arrayList)
    {
        List<T> list = new List<T>(arrayList.Count);
        foreach (T instance in arrayList)
        {
            list.Add(instance);
        }
        return list;
    }
}
