// Stand-in for NGUI's EventDelegate, written from its callers in this project.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;

// Calls target.methodName (private methods too) or a callback. Views give {"target":"@Path#Type","methodName":"Name"}.
public class EventDelegate
{
    public delegate void Callback();

    public class Parameter
    {
        public UnityEngine.Object obj;
        public string field;

        public Parameter() { }

        public Parameter(UnityEngine.Object obj, string field)
        {
            this.obj = obj;
            this.field = field;
        }

        // obj's member named field if it has one, else obj itself.
        public object value
        {
            get
            {
                if (obj == null || string.IsNullOrEmpty(this.field))
                {
                    return obj;
                }
                FieldInfo f = obj.GetType().GetField(this.field);
                if (f != null)
                {
                    return f.GetValue(obj);
                }
                PropertyInfo p = obj.GetType().GetProperty(this.field);
                return p != null ? p.GetValue(obj, null) : obj;
            }
        }
    }

    public MonoBehaviour target;
    public string methodName;
    private Callback mCallback;
    private Parameter[] mParameters;

    public EventDelegate() { }

    /// <summary>
    /// Keeps only the callback here, so target and methodName stay null; NGUI's constructor also
    /// fills them from the delegate when its target is a MonoBehaviour.
    /// </summary>
    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    // Sized to the target method's parameter count on first access.
    public Parameter[] parameters
    {
        get
        {
            if (mParameters == null)
            {
                MethodInfo m = FindMethod();
                mParameters = new Parameter[m != null ? m.GetParameters().Length : 0];
            }
            return mParameters;
        }
    }

    private MethodInfo FindMethod()
    {
        if (target == null || string.IsNullOrEmpty(methodName))
        {
            return null;
        }
        for (Type t = target.GetType(); t != null; t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (m.Name == methodName)
                {
                    return m;
                }
            }
        }
        return null;
    }

    public bool Execute()
    {
        if (mCallback != null)
        {
            mCallback();
            return true;
        }
        MethodInfo m = FindMethod();
        if (m == null)
        {
            if (target != null)
            {
                Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
            }
            return false;
        }
        object[] args = new object[m.GetParameters().Length];
        for (int i = 0; i < args.Length; i++)
        {
            if (mParameters != null && i < mParameters.Length && mParameters[i] != null)
            {
                args[i] = mParameters[i].value;
            }
        }
        try
        {
            m.Invoke(target, args);
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        return true;
    }

    /// <summary>
    /// This stub has no oneShot flag, so unlike NGUI no delegate is removed from the list after it
    /// runs.
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        foreach (EventDelegate d in list.ToArray())
        {
            if (d != null)
            {
                d.Execute();
            }
        }
    }
}
