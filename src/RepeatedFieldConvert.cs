/*
 * Copies a protobuf repeated field into a new List, or returns an empty list for null.
 */
using System.Collections.Generic;
using Google.Protobuf.Collections;

public static class RepeatedFieldConvert
{
    public static List<T> toList<T>(this RepeatedField<T> field)
    {
        return field == null ? new List<T>() : new List<T>(field);
    }
}
