/*
 * A non-generic base that holds the serialized Default and Items and reports a concrete map's enum
 * and object types.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace fenladex
{
  public abstract class ObjectMapBase : MonoBehaviour
  {
    public UnityEngine.Object Default;
    public List<ObjectMapItem> Items;

    protected virtual void Awake() { }

    public abstract System.Type EnumType { get; }
    public abstract System.Type ObjectType { get; }
  }
}
