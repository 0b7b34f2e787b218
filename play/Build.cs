using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes in code, as the Unity editor's scene files would hold them. Art,
/// sounds and materials are blank placeholders: empty objects.
/// </summary>
public static partial class Scenes
{
    /// <summary>The layer of every floor: the players' ground checks look for it.</summary>
    const int GroundLayer = 8;

    static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent?.transform, false);
        gameObject.transform.localPosition = new Vector3(x, y, z);
        gameObject.SetActive(active);
        return gameObject;
    }

    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.isPrefab = true;
        return prefab;
    }

    static BoxCollider Box(GameObject gameObject, float width, float height, float depth, bool isTrigger)
    {
        var box = gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, depth);
        box.isTrigger = isTrigger;
        return box;
    }

    /// <summary>A trigger box that a player stands in, one unit above the floor at y - 1.</summary>
    static GameObject Trigger(string name, GameObject parent, float x, float y, float z, float width = 3, float height = 2, float depth = 3)
    {
        var trigger = Obj(name, parent, x, y, z);
        Box(trigger, width, height, depth, true);
        return trigger;
    }

    /// <summary>A floor whose top is at y.</summary>
    static GameObject Floor(string name, GameObject parent, float x, float y, float z, float width, float depth)
    {
        var floor = Obj(name, parent, x, y - 0.5f, z);
        floor.layer = GroundLayer;
        Box(floor, width, 1, depth, false);
        return floor;
    }

    static TextMeshProUGUI Tmp(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static Text Txt(string name, GameObject parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Btn(string name, GameObject parent, UnityAction onClick = null)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    /// <summary>Sets a private [SerializeField] field, as Unity's serializer does from the scene file.</summary>
    public static void Serialize(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }

    /// <summary>A player body: a character controller with a ground check one unit below.</summary>
    static PlayerMovement Walker(GameObject body)
    {
        var movement = body.AddComponent<PlayerMovement>();
        movement.controller = body.AddComponent<CharacterController>();
        movement.groundCheck = Obj(body.name + " Ground Check", body, 0, -1, 0).transform;
        movement.groundMask = 1 << GroundLayer;
        return movement;
    }
}
