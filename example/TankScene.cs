/*
 * Builds the objects that the engine's scene file holds, sets their fields and joins their events
 * as that file does, all with the scripts' own classes, then hands the scene to the player loop.
 * The program and the tests both start the tank through this class.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public class TankScene
{
    /// <summary>
    /// Index i of FishLayers is the sorting layer for fish i of FishNames, so both arrays must keep
    /// the same order and length.
    /// </summary>
    public static readonly string[] FishNames = { "GreyFish", "CranberryFish", "GoldFish", "WhiteFish", "PurpleFish", "OrangeFish" };
    private static readonly string[] FishLayers = { "GreyFish", "Cranberry", "GoldFish", "SnowFish", "PurpleFish", "OrangeFish" };
    /// <summary>
    /// These names are used both to build the settings panel's objects and by Describe to read them
    /// back.
    /// </summary>
    public static readonly string[] ToggleNames = { "Time12ModeToggle", "HideClockToggle", "ChineseToggle", "EnglishToggle", "GreyFishToggle", "CranberryFishToggle", "GoldFishToggle", "WhiteFishToggle", "PurpleFishToggle", "OrangeFishToggle", "SmallWindowToggle", "MiddleWindowToggle", "LargeWindowToggle" };
    public static readonly string[] LabelNames = { "SettingText", "DialogueExplainationText", "ClockText", "DisplayText", "LanguageText", "HideText", "SmallText", "MediumText", "LargeText", "HourText", "FishText", "QuitText", "CloseText" };

    /// <summary>
    /// Lookups ignore case, so a typed "toggle greyfishtoggle" still finds GreyFishToggle.
    /// </summary>
    private readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>(StringComparer.OrdinalIgnoreCase);

    public readonly GameObject Manager;

    /// <summary>
    /// Held here so that the delegate handed to the host is not collected.
    /// </summary>
    private static readonly HostNativeAPI.StringCallback hostCallback = UnityNativeAPI.stringCallback;

    /// <summary>
    /// The engine links the host app's functions in as "__Internal"; here they come from the host
    /// stand-in libHost beside the program, which gets the scripts' callback once.
    /// </summary>
    static TankScene()
    {
        // The resolver must be set before the first native call on the next line. Any other
        // library name returns IntPtr.Zero, which leaves it to the runtime's default lookup.
        NativeLibrary.SetDllImportResolver(typeof(HostNativeAPI).Assembly, (name, assembly, path) => name == "__Internal" ? NativeLibrary.Load("libHost", assembly, path) : IntPtr.Zero);
        HostNativeAPI.setStringCallback(hostCallback);
    }

    public TankScene()
    {
        // NewScene comes first, so every behaviour added below is registered in a fresh list, and
        // their Awake waits until Begin at the end.
        Loop.NewScene();
        GameObject camera = Make("Main Camera");
        camera.AddComponent<Camera>().orthographicSize = 5f;
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<DummyBehaviourScript>();

        MakeClock("Time24", "Hour", "Minute", "Separator");
        GameObject time12 = MakeClock("Time12", "Hour", "Minute", "Separator", "AM", "PM");
        // Time12 is switched off after its parts are built, so only the 24-hour clock is active at
        // start, and Time12's behaviours get no Awake from Begin.
        time12.SetActive(false);

        GameObject dialogue = Make("Dialogue");
        GameObject textBox = Make("DialogueTextBox", dialogue);
        // The RectTransform replaces the plain Transform before the text is added.
        textBox.AddComponent<RectTransform>();
        textBox.AddComponent<TextMeshPro>();

        Make("SettingButton").AddComponent<Button>();
        Make("CloseButton").AddComponent<Button>();
        Make("QuitApplicationButton").AddComponent<Button>();
        GameObject menu = Make("PauseMenuUI");
        menu.AddComponent<Animator>();
        // Toggles, title-bar buttons and labels are children of this content object, so switching
        // it off hides all of them.
        GameObject content = Make("PauseMenuUIContent", menu);
        foreach (string name in ToggleNames)
        {
            Make(name, content).AddComponent<Toggle>();
        }
        Make("ShowTitleBarButton", content).AddComponent<Button>();
        Make("HideTitleBarButton", content).AddComponent<Button>();
        foreach (string name in LabelNames)
        {
            Make(name, content).AddComponent<TextMeshPro>();
        }

        foreach (string name in new[] { "lightGlobal", "StoneLayerLight", "FishLayerLight" })
        {
            Make(name).AddComponent<Light2D>();
        }
        foreach (string name in new[] { "grassBackground", "dayBackground", "nightBackground" })
        {
            GameObject background = Make(name);
            background.AddComponent<SpriteRenderer>();
            background.AddComponent<ObjectScaling>();
        }

        for (int i = 0; i < FishNames.Length; i++)
        {
            GameObject fish = Make(FishNames[i]);
            fish.AddComponent<SpriteRenderer>().sortingLayerName = FishLayers[i];
            fish.AddComponent<Animator>();
            fish.AddComponent<ObjectScaling>();
            // SetSerialized writes a non-public field, here the fish's "curve", as the scene file
            // would fill it.
            SetSerialized(fish.AddComponent<FishControl>(), "curve", AnimationCurve.EaseInOut(0f, 0f, 1f, 1f));
        }

        GameObject bubbles = Make("Bubbles");
        SetSerialized(bubbles.AddComponent<ParticleControl>(), "particleSystem", bubbles.AddComponent<ParticleSystem>());

        // All managers share one object, and the order they are added is the order they register
        // with the loop, and so the order of their Awake and Update calls.
        Manager = Make("Manager");
        Manager.AddComponent<Manager_Deployment>();
        Manager_Display display = Manager.AddComponent<Manager_Display>();
        Manager_Fish fishes = Manager.AddComponent<Manager_Fish>();
        Manager_Language language = Manager.AddComponent<Manager_Language>();
        Manager_Light light = Manager.AddComponent<Manager_Light>();
        Manager_Setting setting = Manager.AddComponent<Manager_Setting>();
        Manager_WindowSize window = Manager.AddComponent<Manager_WindowSize>();
        Mac_HideMenuBar titleBar = Manager.AddComponent<Mac_HideMenuBar>();
        // Only these six get their public fields linked; Manager_Deployment and the title-bar
        // script are left as built.
        foreach (MonoBehaviour manager in new MonoBehaviour[] { display, fishes, language, light, setting, window })
        {
            LinkPublicFields(manager);
        }

        // Index-aligned with FishNames, so entry i is the setter for fish i's toggle.
        UnityEngine.Events.UnityAction[] fishSetters = { fishes.setGreyFish, fishes.setCranberryFish, fishes.setGoldFish, fishes.setWhiteFish, fishes.setPurpleFish, fishes.setOrangeFish };
        for (int i = 0; i < FishNames.Length; i++)
        {
            Toggle toggle = Get<Toggle>(FishNames[i] + "Toggle");
            // isOn is set before the listener is added, so this starting value reaches no fish
            // setter.
            toggle.isOn = true;
            // Copied to a local so each lambda captures its own setter; the lambda ignores the new
            // value of the toggle.
            UnityEngine.Events.UnityAction setter = fishSetters[i];
            toggle.onValueChanged.AddListener(value => setter());
        }
        // These listeners fire on any change of value, switching off as well as on.
        Get<Toggle>("SmallWindowToggle").onValueChanged.AddListener(value => window.SetSmallWindow());
        Get<Toggle>("MiddleWindowToggle").onValueChanged.AddListener(value => window.SetMediumWindow());
        Get<Toggle>("LargeWindowToggle").onValueChanged.AddListener(value => window.SetLargeWindow());
        Get<Button>("ShowTitleBarButton").onClick.AddListener(titleBar.OnShowTitleBar);
        Get<Button>("HideTitleBarButton").onClick.AddListener(titleBar.OnHideTitleBar);

        // Begin comes last, so Awake runs only after every field is set and every event is joined.
        Loop.Begin();
    }

    /// <summary>
    /// The object of that name, any case; null when the scene has none.
    /// </summary>
    public GameObject Find(string name)
    {
        return objects.TryGetValue(name, out GameObject found) ? found : null;
    }

    public T Get<T>(string name) where T : class
    {
        // Null when no object has the name or the object lacks the component.
        return Find(name)?.GetComponent<T>();
    }

    /// <summary>
    /// The texts of a clock in the order they read: hour digits, separator, minute digits, then AM
    /// and PM where the clock has them.
    /// </summary>
    public TextMeshPro[] ClockTexts(string clock)
    {
        // An unknown clock name gives a null from Find and throws here.
        Transform root = Find(clock).transform;
        List<TextMeshPro> texts = new List<TextMeshPro>();
        foreach (string part in new[] { "Hour", "Minute" })
        {
            Transform digits = root.Find(part);
            texts.Add(digits.Find("First").GetComponent<TextMeshPro>());
            texts.Add(digits.Find("Second").GetComponent<TextMeshPro>());
        }
        // Inserting at 2 puts the separator between the digits: hour first, hour second,
        // separator, minute first, minute second.
        texts.Insert(2, root.Find("Separator").GetComponent<TextMeshPro>());
        foreach (string part in new[] { "AM", "PM" })
        {
            Transform extra = root.Find(part);
            // Time24 has no AM or PM child, so it gives five texts, while Time12 gives seven.
            if (extra != null)
            {
                texts.Add(extra.GetComponent<TextMeshPro>());
            }
        }
        return texts.ToArray();
    }

    private GameObject Make(string name, GameObject parent = null)
    {
        GameObject made = new GameObject(name);
        made.transform.parent = parent?.transform;
        // An object made later under the same name, in any case, replaces the earlier one in the
        // lookup.
        objects[name] = made;
        return made;
    }

    /// <summary>
    /// A clock object with its scripts and a text for each part; Hour and Minute hold two digits.
    /// </summary>
    private GameObject MakeClock(string name, params string[] parts)
    {
        GameObject clock = Make(name);
        MonoBehaviour timer = name == "Time24" ? clock.AddComponent<Timer24>() : clock.AddComponent<Timer12>();
        clock.AddComponent<TimerObjectScaling>();
        foreach (string part in parts)
        {
            // Clock parts are made without Make, so they stay out of the lookup; both clocks have
            // an "Hour", and the parts are reached only through ClockTexts.
            GameObject holder = new GameObject(part);
            holder.transform.parent = clock.transform;
            if (part == "Hour" || part == "Minute")
            {
                foreach (string digit in new[] { "First", "Second" })
                {
                    GameObject text = new GameObject(digit);
                    text.transform.parent = holder.transform;
                    // For example, the field names are "firstHour" and "secondMinute".
                    SetSerialized(timer, digit.ToLower() + part, text.AddComponent<TextMeshPro>());
                }
            }
            else
            {
                TextMeshPro text = holder.AddComponent<TextMeshPro>();
                // The separator shows ":" and the AM and PM texts start out empty.
                text.text = part == "Separator" ? ":" : "";
                // The field names are "seperator", spelled as written, then "amText" and "pmText".
                SetSerialized(timer, part == "Separator" ? "seperator" : part.ToLower() + "Text", text);
            }
        }
        return clock;
    }

    /// <summary>
    /// Points each public field that holds an object or a component at the scene's object of the
    /// same name, as the scene file does.
    /// </summary>
    private void LinkPublicFields(MonoBehaviour target)
    {
        foreach (FieldInfo field in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            // A field is linked only when an object has its name, matched without regard to case;
            // other fields keep their values.
            GameObject found = Find(field.Name);
            if (found == null)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(target, found);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                // The field type is known only at run time, so GetComponent is made generic
                // through reflection; an object lacking the component leaves the field null.
                field.SetValue(target, typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(field.FieldType).Invoke(found, null));
            }
        }
    }

    private static void SetSerialized(object target, string field, object value)
    {
        // GetField returns null, and SetValue then throws, when the type declares no such
        // non-public instance field; private fields of a base class are not found this way.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
