/*
 * Chooses the colour preset and location configuration for the current location, and prepares
 * tinted bot materials. Awake builds one material per preset from botMat and one per character
 * preset from botCharMat, so the random getters can index those lists using the preset counts. The
 * current location is kept in PlayerPrefs. SetNextLocation follows each config's NextLocation, and
 * SetCurrentLocationPreset loads the matching preset and tells CheckpointManager. Start forces
 * early levels back to the desert location.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PresetManager : MonoBehaviourSingleton<PresetManager>
{
    [SerializeField] private Material botMat;
    [SerializeField] private List<ColorPreset> presets;
    [Space] [SerializeField] private Material botCharMat;
    [SerializeField] private List<ColorPreset> charPresets;
    [Space] [SerializeField] private Material sandMat;
    [SerializeField] private Material fxDustMat;
    [SerializeField] private List<LocationConfig> _locationConfigs;
    
    private List<Material> botColorVariants;
    private List<Material> botCharColorVariants;
    
    public ColorPreset CurrentPreset { get; private set; }

    public Material BotMat => botMat;
    
    private LocationType CurrentLocationType
    {
        // Stored as the enum's integer; a missing key reads as 0.
        get => (LocationType)UnityEngine.PlayerPrefs.GetInt("CurrentLocation", 0);
        set => UnityEngine.PlayerPrefs.SetInt("CurrentLocation", (int)value);
    }

    private void Awake()
    {
        GenerateAvailableColors();
        GenerateAvailableCharColors();
    }

    private void Start()
    {
        // Players below level 2 always start in the desert with the first preset.
        if (PlayerManager.PlayerLevel < 2)
        {
            CurrentLocationType = LocationType.Desert;
            CurrentPreset = presets[0];
            Debug.Log($"#Start: {PlayerManager.PlayerLevel} lvl! Set {LocationType.Desert} location as default!");
        }
    }

    public LocationConfig GetLocationConfig()
    {
        return _locationConfigs.Find(x => x.Location == CurrentLocationType);
    }

    public List<Sprite> GetNearestLocationSprites()
    {
        List<Sprite> sprites = new List<Sprite>();

        // Locations are included up to two levels ahead. At level 3, configs with LevelToAppear up
        // to 5 add their portal pictures.
        var nearest = _locationConfigs.FindAll(x => x.LevelToAppear <= PlayerManager.PlayerLevel + 2);

        nearest.ForEach(x => sprites.Add(x.PortalPicture));
        Debug.Log($"{LocationType.Desert} spites: {String.Join(", ", sprites)}");

        return sprites;
    }

    public void SetNextLocation()
    {
        Debug.Log($"Set next location logic");
        var nextLocation =
            _locationConfigs.Find(x => x.Location == CurrentLocationType).NextLocation;

        // A chain that ends in None wraps back to the first preset, and the stored location then
        // follows whichever preset was picked.
        if (nextLocation != LocationType.None)
        {
            CurrentPreset = presets.Find(x => x.Location == nextLocation);
        }
        else
        {
            Debug.LogWarning($"Next location is NONE!");
            CurrentPreset = presets[0];
        }
        CurrentLocationType = CurrentPreset.Location;
    }

    public void SetCurrentLocationPreset()
    {
        // Returns early when the preset already matches, so CheckpointManager is updated only on a
        // change.
        if (CurrentPreset != null && CurrentPreset.Location == CurrentLocationType) return;

        CurrentPreset = presets.Find(x => x.Location == CurrentLocationType);
        MonoBehaviourSingleton<CheckpointManager>.Instance.UpdatePreset();
        Debug.Log($"PRESET: {CurrentPreset.name}");
    }

    public Material GetRandomBotColor()
    {
        if (botColorVariants == null || botColorVariants.Count == 0)
        {
            Debug.LogError($"No bot color variants available!");
            return null;
        }

        // Random.Range with int bounds excludes the upper bound, and Awake builds exactly one
        // material per preset, so the index stays in range.
        int randIndex = UnityEngine.Random.Range(0, presets.Count);

        return botColorVariants[randIndex];
    }

    void GenerateAvailableColors()
    {
        botColorVariants = new List<Material>();
        for (int i = 0; i < presets.Count; i++)
        {
            Material m = new Material(botMat);
            // Each bot takes the key colour of its preset's first car body asset, and its _FxColor
            // is 0.1 darker per channel: (0.5, 0.4, 0.3) gives (0.4, 0.3, 0.2).
            m.color = presets[i].CarBodyAssets.FirstOrDefault().Key;
            Color botFxColor = new Color(m.color.r - 0.1f, m.color.g - 0.1f, m.color.b - 0.1f); 
            m.SetColor("_FxColor", botFxColor);
            botColorVariants.Add(m);
            Debug.Log($"Bot {i} color: {m.color}");
        }
    }

    public Material GetRandomBotCharColor()
    {
        if (botCharColorVariants == null || botCharColorVariants.Count == 0)
        {
            Debug.LogError($"No bot char velor variants available!");
            return null;
        }

        // Uses the same pairing as the bot colours, with one material per character preset, so the
        // index stays in range.
        int randIndex = UnityEngine.Random.Range(0, charPresets.Count);

        return botCharColorVariants[randIndex];
    }

    void GenerateAvailableCharColors()
    {
        botCharColorVariants = new List<Material>();
        for (int i = 0; i < charPresets.Count; i++)
        {
            Material m = new Material(botCharMat);
            m.color = charPresets[i].botColor;
            botCharColorVariants.Add(m);
            Debug.Log($"Bot Char {i} color: {m.color}");
        }
    }
}
