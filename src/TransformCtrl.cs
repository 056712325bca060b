/*
 * Shares one TransformDelegate per Transform through TransformCtrl's static table, counting
 * references through Register and DecreaseRef. The delegate's hasChanged setter clears the
 * Transform's flag only after as many false writes as there are references, so each holder can
 * reset the flag without hiding the change from the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class TransformDelegate
{
    private Transform trans;
    private int refCount;
    private int lockCount;

    public bool hasChanged
    {
        get
        {
            return trans.hasChanged;
        }
        set
        {
            // For example, with 3 references the third false write clears the flag and resets
            // lockCount to 3, while writing true is ignored.
            if (value == false && trans.hasChanged == true)
            {
                --lockCount;
                if (lockCount < 1)
                {
                    trans.hasChanged = false;
                    lockCount = refCount;
                }
            }
        }
    }

    public TransformDelegate(Transform t)
    {
        trans = t;
        refCount = 1;
        lockCount = refCount;
    }

    /// <summary>
    /// At zero references the delegate removes itself from the table, and the next Register creates
    /// a new one.
    /// </summary>
    public void DecreaseRef()
    {
        --refCount;
        lockCount = refCount;
        if (refCount < 1)
        {
            TransformCtrl.RemoveDelegate(trans);
        }
    }

    public void IncreaseRef()
    {
        ++refCount;
        lockCount = refCount;
    }
}

public static class TransformCtrl
{
    private static Dictionary<Transform, TransformDelegate> delegates = new Dictionary<Transform, TransformDelegate>();

    public static void RemoveDelegate(Transform trans)
    {
        if (trans != null)
        {
            delegates.Remove(trans);
        }
    }

    /// <summary>
    /// Returns null for a null transform, and otherwise each call adds one reference that a
    /// matching DecreaseRef must release.
    /// </summary>
    public static TransformDelegate Register(Transform trans)
    {
        if (trans == null)
            return null;

        TransformDelegate td;
        if (delegates.TryGetValue(trans, out td))
        {
            td.IncreaseRef();
        }
        else
        {
            td = new TransformDelegate(trans);
            delegates.Add(trans, td);
        }

        return td;
    }
}
