/*
 * Lazily creates one T with new T() on first read of instances, then returns that same object.
 */
using UnityEngine;

public class Singleton<T> where T : new()
    {
    private static T Instances;

    public static T instances
    {
        get
        {
            if (Instances == null)
                Instances = new T();

            return Instances;
        }
    }
}
