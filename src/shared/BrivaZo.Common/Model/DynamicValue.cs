using System;
using UnityEngine;

namespace BrivaZo.Model
{
  /// <summary>
  /// Sealed calss to simplify working with DynamicValues. No need to implicitly define value changed methods
  /// for all dynamic values variables. Just use this class and subscribe methods, when variable changes 
  /// </summary>
  /// <typeparam name="T">type of variable which change should be tracked</typeparam>
  [Serializable]
  public sealed class DynamicValue<T>
  {
    /// <summary>
    /// Subscribe methods to this event, want want change a variable
    /// </summary>
    public event Action ValueChangedEvent = () => { };

    [SerializeField]
    private T dynamicValue;

    /// <summary>
    /// Access variable
    /// </summary>
    public T Value
    {
      get
      {
        return dynamicValue;
      }

      set
      {
        // The old value is kept so it can be compared after assignment.
        var temp = dynamicValue;
        dynamicValue = value;
        // Fires only on a real change: null to null and Equals-equal values stay silent. Types
        // without an Equals override compare by reference.
        if (dynamicValue == null ? temp != null : !dynamicValue.Equals(temp))
        {
          // The event starts with an empty handler, so invoking it needs no null check.
          ValueChangedEvent();
        }
      }
    }
  }
}
