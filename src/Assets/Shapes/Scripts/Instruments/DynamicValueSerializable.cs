using System;
using System.Linq;
using System.Text;
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Assets.Shapes.Scripts.Instruments
{
  /// <summary>
  /// Sealed calss to simplify working with DynamicValues. No need to implicitly define value changed methods
  /// for all dynamic values variables. Just use this class and subscribe methods, when variable changes 
  /// </summary>
  /// <typeparam name="T">type of variable which change should be tracked</typeparam>
  [Serializable]
  public sealed class DynamicValueSerializable<T>
  {
    /// <summary>
    /// Subscribe methods to this event, want want change a variable
    /// </summary>
    public event Action<T> ValueChangedEvent = (T t) => { };

    private readonly string playerPrefsString;

    [SerializeField]
    private T dynamicValue;

    public DynamicValueSerializable(T defaultValue, string playerPrefsString = "")
    {
      this.playerPrefsString = playerPrefsString;
      this.dynamicValue = defaultValue;
      // An empty key turns persistence off. With a key, a stored value replaces defaultValue, and
      // with none stored the default is written at once.
      if (playerPrefsString != string.Empty)
      {
        LoadFromPrefs();
      }
    }

    public void Save()
    {
        SaveToPrefs();      
    }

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
        var temp = dynamicValue;
        dynamicValue = value;
        if (playerPrefsString != string.Empty)
        {
          SaveToPrefs();
        }

        // Every set is saved, even an unchanged one, but listeners hear only a real change by
        // Equals. Null to null counts as no change.
        if (dynamicValue == null ? temp != null : !dynamicValue.Equals(temp))
        {
          ValueChangedEvent(value);
        }
      }
    }

    private void LoadFromPrefs()
    {
      if (!PlayerPrefs.HasKey(playerPrefsString))
      {
        SaveToPrefs();
        return;
      }

      var data = PlayerPrefs.GetString(playerPrefsString, string.Empty);

      var binaryData = Convert.FromBase64String(data);
      var stream = new MemoryStream(binaryData);
      var formatter = new BinaryFormatter();
      dynamicValue = (T)formatter.Deserialize(stream);
    }

    private void SaveToPrefs()
    {
      var ms = new MemoryStream();
      var formatter = new BinaryFormatter();
      formatter.Serialize(ms, dynamicValue);

      var data = Convert.ToBase64String(ms.ToArray());
      PlayerPrefs.SetString(playerPrefsString, data);
    }
  }

  public static class DynamicValueExt
  {
    public static DynamicValueSerializable<T> SubscribeWithInvoke<T>(this DynamicValueSerializable<T> dynValue, Action<T> action)
    {
      // The action runs once right away with the current value, then on each change. The same
      // instance is returned for chaining.
      dynValue.ValueChangedEvent += action;
      action(dynValue.Value);
      return dynValue;
    }


  }
}
