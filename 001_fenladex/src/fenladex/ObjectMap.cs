/*
 * Awake builds a dictionary from enum values to objects out of Items, uses Default where an item
 * has no object, skips the item when both are missing, and then registers the map with
 * Dependencies. Get takes the enum's integer value and returns null when nothing is mapped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace fenladex
{
  public abstract class ObjectMap<TEnum, TObject> : ObjectMapBase
    where TEnum : struct // System.Enum
    where TObject : UnityEngine.Object
  {
    private Dictionary<System.Enum, TObject> objectMap = new Dictionary<System.Enum, TObject>();

    public TObject Get(int key)
    {
      TObject obj = null;
      System.Enum itemKey = (System.Enum)System.Enum.ToObject(EnumType, key);
      objectMap.TryGetValue(itemKey, out obj);
      return obj;
    }

    protected override void Awake()
    {
      base.Awake();

      foreach (var item in Items)
      {
        UnityEngine.Object obj = item.Object;
        if (obj == null)
          obj = Default; // set Default-Object

        System.Enum itemKey = (System.Enum)System.Enum.ToObject(EnumType, item.EnumValue);
        // Two items sharing an EnumValue make Add throw.
        if (obj != null)
          objectMap.Add(itemKey, (TObject)obj);
      }
      Dependencies.Set(this);
    }

    public override Type EnumType
    {
      get { return typeof(TEnum); }
    }

    public override Type ObjectType
    {
      get { return typeof(TObject); }
    }

  }
}
