/*
 * Lets an inspector-serializable field hold an interface reference: a Unity object is kept in the
 * serialized field, and any other implementation in a plain field. The getter prefers the
 * serialized object and casts it to the interface, which throws if the object does not implement
 * it.
 */
using System;
using UnityEngine;

public abstract class InterfaceContainer
{
    [SerializeField]
    protected UnityEngine.Object field;
}

public abstract class InterfaceContainer<TInterface> : InterfaceContainer
{
    TInterface _interface;

    public TInterface Interface
    {
        get
        {
            return field == null
                ? _interface
                : (TInterface)(object)field;

        }
        set
        {
            // Setting one storage clears the other, so the getter never returns the value set
            // before.
            UnityEngine.Object newField = value as UnityEngine.Object;
            if (newField != null)
            {
                field = newField;
                _interface = default(TInterface);
            }
            else
            {
                _interface = value;
                field = null;
            }
        }
    }
}
