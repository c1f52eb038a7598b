/*
 * Builds the lesson scene in code when scene 1 loads: the game controller, one score sequence per
 * row of the lesson data, the car with its dashboard controllers, the tutor, the help and score
 * screens, and the junction's triggers and traffic lights. Each script is added through Add, which
 * writes its fields by name, so every reference must exist before the script that takes it. The
 * static fields keep the renderers, materials, panels and check images that Program's printout
 * compares after each step. The game controller is wired last, after the sequences, help screen
 * and score panel it is handed exist.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lesson scene (build index 1) as its scene file places it: what the lesson needs to start
/// and be driven through one junction. The car stands at the origin facing +z; the junction's stop
/// line is at z = 60. The art is blank placeholders.
/// </summary>
static class LessonScene
{
    /// <summary>
    /// Set by Build and read by Program's printout; they stay null until scene 1 has been built.
    /// </summary>
    internal static PlayerController player;
    internal static Renderer gearLamp, leftBlinker, rightBlinker, engineLamp, handbrakeLamp, arrow;
    internal static Renderer[] lenses;
    internal static Transform arrowTransform;
    internal static Material blinkerOn, lampOn;
    internal static GameObject helpPanel, scoreUI;
    internal static TutorMessagePanelController tutorPanel;
    internal static Image[][] checkGroups;
    internal static Sprite checkMark;

    /// <summary>
    /// The lesson data: the events of each sequence, Start to Parkieren.
    /// </summary>
    static readonly ScoreEvent[][] lesson = {
        new[] { ScoreEvent.START_ENGINE, ScoreEvent.ENGINE_MODE_DRIVE, ScoreEvent.RELEASE_HANDBRAKE, ScoreEvent.ACCELERATE },
        new[] { ScoreEvent.PRESS_BRAKE, ScoreEvent.SPEED_BECAME_ZERO, ScoreEvent.GREEN_TRAFFIC_LIGHT_ON, ScoreEvent.ACCELERATE },
        new[] { ScoreEvent.SWITCH_RIGHT_BLINKER_ON, ScoreEvent.BEGIN_TURNING, ScoreEvent.END_TURNING },
        new[] { ScoreEvent.SWITCH_LEFT_BLINKER_ON, ScoreEvent.BEGIN_TURNING, ScoreEvent.END_TURNING },
        new[] { ScoreEvent.SWITCH_RIGHT_BLINKER_ON, ScoreEvent.BEGIN_TURNING, ScoreEvent.END_TURNING },
        new[] { ScoreEvent.LOOK_AT_LEFT_WINDOW, ScoreEvent.LOOK_AT_RIGHT_WINDOW, ScoreEvent.ACCELERATE },
        new[] { ScoreEvent.LOOK_AT_LEFT_WINDOW, ScoreEvent.LOOK_AT_RIGHT_WINDOW, ScoreEvent.ACCELERATE },
        new[] { ScoreEvent.SWITCH_LEFT_BLINKER_ON, ScoreEvent.BEGIN_TURNING, ScoreEvent.END_TURNING },
        new[] { ScoreEvent.PRESS_BRAKE, ScoreEvent.SWITCH_RIGHT_BLINKER_ON, ScoreEvent.BEGIN_TURNING },
        new[] { ScoreEvent.SWITCH_RIGHT_BLINKER_ON, ScoreEvent.BEGIN_TURNING, ScoreEvent.END_TURNING },
        new[] { ScoreEvent.PRESS_BRAKE, ScoreEvent.SPEED_BECAME_ZERO, ScoreEvent.GREEN_TRAFFIC_LIGHT_ON, ScoreEvent.ACCELERATE },
        new[] { ScoreEvent.ARRIVE_TO_PARKINGPLACE, ScoreEvent.APPLYHANDBRAKE, ScoreEvent.STOP_ENGINE }
    };

    /// <summary>
    /// Registered as the builder of scene 1; the steps run in order because later scripts are
    /// handed objects made earlier.
    /// </summary>
    internal static void Build()
    {
        // The game controller first: its Start makes the score logger that the others log to.
        GameController game = Add<GameController>(Object("GameController", "GameController"));
        // The load message starts disabled and is handed to the game controller as its scene load
        // panel further down.
        Canvas loadMessage = Object("Load Message").AddComponent<Canvas>();
        loadMessage.enabled = false;
        ScoreEventSequence[] sequences = new ScoreEventSequence[lesson.Length];
        for (int i = 0; i < lesson.Length; i++)
        {
            sequences[i] = ScriptableObject.CreateInstance<ScoreEventSequence>();
            // Row i becomes sequence type i + 1, so row 0 is type 1: the lesson rows must keep the
            // order of ScoreEventSequenceType from its value 1.
            sequences[i].type = (ScoreEventSequenceType)(i + 1);
            sequences[i].eventSequence = lesson[i];
            // Both message lists get one NONE per event, so their lengths match the event list;
            // the first row's 4 events give 4 entries each.
            sequences[i].missedEventMessageList = Array.ConvertAll(lesson[i], e => TutorMessage.NONE);
            sequences[i].onEventMessageList = Array.ConvertAll(lesson[i], e => TutorMessage.NONE);
        }

        // The learner's car and its dashboard.
        GameObject car = Object("Player Car", "Player");
        // The box is 1.8 across, 1.5 high and 4.6 along z, the car's heading.
        car.AddComponent<BoxCollider>().size = new Vector3(1.8f, 1.5f, 4.6f);
        player = car.AddComponent<PlayerController>();
        blinkerOn = Mat("Blinker On");
        // Each Lamp call also stores its renderer in a static field so the printout can read the
        // blinkers.
        Add<BlinkerIndicatorController>(Object("Blinker", parent: car.transform),
            "leftBlinkerRenderer", leftBlinker = Lamp("Left Blinker", car), "rightBlinkerRenderer", rightBlinker = Lamp("Right Blinker", car),
            "blinkerOffMat", Mat("Blinker Off"), "blinkerOnMat", blinkerOn);
        // The textures are named D, P and R; the printout shows the name of the gear lamp's
        // texture, or "-" when it has none.
        Add<EngineModeIndicatorController>(Object("Engine Mode", parent: car.transform), "renderer", gearLamp = Lamp("Engine Mode Lamp", car),
            "driveTexture", new Texture { name = "D" }, "parkTexture", new Texture { name = "P" }, "backwardsTexture", new Texture { name = "R" });
        lampOn = Mat("Lamp On");
        Material lampOff = Mat("Lamp Off");
        // Button and events are given by name; when logging is on, switching the engine lamp logs
        // START_ENGINE or STOP_ENGINE.
        Add<TwoStateIndicatorController>(Object("Engine", parent: car.transform), "button", "Start/Stop Engine", "renderer", engineLamp = Lamp("Engine Lamp", car),
            "stateOnMat", lampOn, "stateOffMat", lampOff, "logEvent", true, "switchOnEvent", ScoreEvent.START_ENGINE, "switchOffEvent", ScoreEvent.STOP_ENGINE);
        // The hand brake starts on, matching the lesson's first row, which expects
        // RELEASE_HANDBRAKE.
        Add<TwoStateIndicatorController>(Object("Hand Brake", parent: car.transform), "button", "Hand Brake", "renderer", handbrakeLamp = Lamp("Hand Brake Lamp", car),
            "stateOnMat", lampOn, "stateOffMat", lampOff, "isOn", true, "logEvent", true, "switchOnEvent", ScoreEvent.APPLYHANDBRAKE, "switchOffEvent", ScoreEvent.RELEASE_HANDBRAKE);
        // These starting looks match the hand brake on and the engine off, so the first printout
        // lists only "handbrake".
        handbrakeLamp.material = lampOn;
        engineLamp.material = lampOff;
        // The Arrow object's transform is kept because the printout reads its rotation to tell a
        // braking arrow from a forward one.
        arrowTransform = Add<ArrowIndicatorController>(Object("Arrow", parent: car.transform), "carTransform", car.transform, "renderer", arrow = Lamp("Arrow Lamp", car),
            "forwardMaterial", Mat("forward"), "leftTurnMaterial", Mat("left"), "rightturnMaterial", Mat("right")).transform;
        // One info text is shared by the gauges and the steering wheel.
        Text info = Object("Info Panel").AddComponent<Text>();
        Add<GaugesController>(Object("Gauges", parent: car.transform), "infoPanel", info, "playerController", player,
            "tachometerIndex", Object("Tachometer Needle", parent: car.transform), "speedometerIndex", Object("Speedometer Needle", parent: car.transform));
        Add<SteeringWheelController>(Object("Steering Wheel", parent: car.transform), "infoPanel", info, "playerController", player);

        // The tutor.
        GameObject tutor = Object("Tutor", "Tutor");
        // The printout reads messageText and warningMessageText from this panel.
        tutorPanel = Add<TutorMessagePanelController>(Object("Tutor Panel"), "backgroundImage", Image("Tutor Background"),
            "warningImage", Image("Warning Image"), "warningMessageText", Text("Warning Message"), "warningText", Text("Warning"), "messageText", Text("Message"));
        Add<TutorController>(tutor, "audioSource", tutor.AddComponent<AudioSource>(), "messagePanel", tutorPanel);

        // The help screen, up at the start with its loading sign.
        GameObject help = Object("Help Screen");
        helpPanel = Object("Help Panel", parent: help.transform);
        GameObject weiter = Object("Weiter Button", parent: helpPanel.transform);
        // The Weiter button starts inactive.
        weiter.SetActive(false);
        // The dropdown and each art list come from Program, with one sprite per Language value.
        HelpScreenController helpScreen = Add<HelpScreenController>(help, "helpScreenPanel", helpPanel, "loadingSignImage", Object("Loading Sign", parent: helpPanel.transform),
            "weiterButton", weiter, "languageDropdown", Program.LanguageDropdown(), "backgroundImage", Image("Help Background"), "backgroundImageSpriteList", Program.Art("Help"),
            "loadingImage", Image("Help Loading"), "loadingImageSpriteList", Program.Art("Help Loading"), "continueButtonController", Button("Help Continue", weiter));

        // The score panel, hidden, with one check image per scored step.
        GameObject scores = Object("Score Panel");
        // The check images are children of scoreUI, so hiding scoreUI hides them too.
        scoreUI = Object("UI", parent: scores.transform);
        GameObject scoreWeiter = Object("Weiter Button", parent: scoreUI.transform);
        // The check sprite is kept so the printout can count a mark as "+" when an image shows it.
        ScorePanelController scorePanel = Add<ScorePanelController>(scores, "weiterButton", scoreWeiter, "checkMarkSprite", checkMark = new Sprite { name = "Check" },
            "crossMarkSprite", new Sprite { name = "Cross" }, "backgroundImage", Image("Score Background"), "backgroundImageSpriteList", Program.Art("Score"),
            "continueButtonController", Button("Score Continue", scoreWeiter), "exitButtonController", Button("Score Exit", scoreUI));
        // One row per lesson sequence, one image per event: the first row's 4 events give 4
        // images.
        checkGroups = new Image[lesson.Length][];
        for (int i = 0; i < lesson.Length; i++)
        {
            // The field name is the type's name with its first letter lowered, plus "CheckGroup":
            // ErsteAmpel gives "ersteAmpelCheckGroup".
            string type = ((ScoreEventSequenceType)(i + 1)).ToString();
            checkGroups[i] = Array.ConvertAll(lesson[i], e => Image("Check", scoreUI.transform));
            Host.Set(scorePanel, char.ToLower(type[0]) + type.Substring(1) + "CheckGroup", checkGroups[i]);
        }
        // Hidden only after all its children exist; the printout shows score=up while it is
        // active.
        scoreUI.SetActive(false);

        // The game controller is wired here, after the sequences, help screen and score panel
        // exist; private fields are set by name.
        Host.Set(game, "_scoreEventSequenceList", sequences);
        Host.Set(game, "progressSlider", Object("Progress").AddComponent<Slider>());
        Host.Set(game, "sceneLoadMessagePanel", loadMessage);
        Host.Set(game, "playerController", player);
        game.helpScreen = helpScreen;
        game.scoresScreen = scorePanel;

        // Ahead: the sensor that starts the first traffic light's sequence, then the junction.
        Add<EventSequenceSwitchSensorController>(Trigger("Erste Ampel Sensor", 15f, 1f), "eventSequenceType", ScoreEventSequenceType.ErsteAmpel);
        TrafficLightStateList states = ScriptableObject.CreateInstance<TrafficLightStateList>();
        // One full cycle of the car's light sums to 2 + 8 + 2 + 8 = 20.
        Host.Set(states, "_stateList", new[] { Phase(2f, TLColor.YELLOW), Phase(8f, TLColor.RED), Phase(2f, TLColor.YELLOW), Phase(8f, TLColor.GREEN) });
        // The car's pole stands at x = 4, one unit past the stop line at z = 60.
        GameObject carLightPole = Object("Traffic Light C1P3", position: new Vector3(4f, 0f, 61f));
        // The order is red, yellow, green; the printout joins the lowered first word of each lit
        // lens's name, as in "red+yellow".
        lenses = new[] { Lamp("Red Lens", carLightPole), Lamp("Yellow Lens", carLightPole), Lamp("Green Lens", carLightPole) };
        TrafficLightController carLight = Add<TrafficLightController>(carLightPole, "isDouble", true,
            "redLense1Renderer", lenses[0], "yellowLense1Renderer", lenses[1], "greenLense1Renderer", lenses[2]);
        // The box at z = 30 with depth 2 spans z 29 to 31. The other lights are placed around the
        // junction, which runs from z 59 to 81.
        Add<TrafficLightSwitchController>(Trigger("Junction", 30f, 2f), "_stateList", states, "trafficLightC1P3", carLight,
            "trafficLightC2C3", Light("C2C3", 14f, 81f, true), "trafficLightC4P1", Light("C4P1", -4f, 79f, true), "trafficLightC5C6", Light("C5C6", -14f, 61f, true),
            "trafficLightP1", Light("P1", 6f, 59f, false), "trafficLightP2L", Light("P2L", 6f, 81f, false), "trafficLightP2R", Light("P2R", 8f, 81f, false),
            "trafficLightP3", Light("P3", -6f, 81f, false), "trafficLightP4L", Light("P4L", -6f, 59f, false), "trafficLightP4R", Light("P4R", -8f, 59f, false));
        // Centred at z = 50 with depth 20, the area spans z 40 to 60 and ends at carStopPoint, the
        // stop line.
        Add<TLAreaSensorController>(Trigger("Traffic Light Area", 50f, 20f), "tlNumber", 1, "carStopPoint", new Vector3(0f, 0f, 60f), "trafficLightController", carLight);
    }

    static GameObject Object(string name, string tag = "Untagged", Vector3 position = default, Transform parent = null)
    {
        GameObject obj = new GameObject(name) { tag = tag };
        // The parent is set without keeping the world position, and then the world position is
        // assigned, so position is always in world coordinates.
        obj.transform.SetParent(parent, false);
        obj.transform.position = position;
        return obj;
    }

    /// <summary>
    /// Adds a script and sets its fields by name, pairs of name and value.
    /// </summary>
    internal static T Add<T>(GameObject obj, params object[] fields) where T : Component
    {
        T component = obj.AddComponent<T>();
        // Fields come in name and value pairs; an odd count fails at fields[i + 1], and a name
        // that is not a string fails the cast.
        for (int i = 0; i < fields.Length; i += 2)
        {
            Host.Set(component, (string)fields[i], fields[i + 1]);
        }
        return component;
    }

    internal static Image Image(string name, Transform parent = null)
    {
        return Object(name, parent: parent).AddComponent<Image>();
    }

    static Text Text(string name)
    {
        return Object(name).AddComponent<Text>();
    }

    static Material Mat(string name)
    {
        return new Material { name = name };
    }

    /// <summary>
    /// The renderer sits on a named child of parent; the printout relies on the first word of a
    /// lens's name.
    /// </summary>
    static Renderer Lamp(string name, GameObject parent)
    {
        return Object(name, parent: parent.transform).AddComponent<Renderer>();
    }

    static PanelButtonAnimationController Button(string name, GameObject parent)
    {
        // The sprite lists use the button's name and its name plus " Over", as in "Help Continue
        // Over".
        return Add<PanelButtonAnimationController>(Object(name, parent: parent.transform), "buttonImage", Image(name + " Image", parent.transform),
            "mouseOverSprite", Program.Art(name + " Over"), "mouseOutsideSprite", Program.Art(name));
    }

    /// <summary>
    /// A trigger box across the road at this distance ahead of the car.
    /// </summary>
    static GameObject Trigger(string name, float z, float depth)
    {
        GameObject obj = Object(name, position: new Vector3(0f, 0f, z));
        BoxCollider box = obj.AddComponent<BoxCollider>();
        // The box is 8 wide and 4 high, across the road, and depth deep along z, centred on z.
        box.size = new Vector3(8f, 4f, depth);
        box.isTrigger = true;
        return obj;
    }

    static TrafficLightController Light(string name, float x, float z, bool isDouble)
    {
        // These lights get only isDouble and no lens renderers.
        return Add<TrafficLightController>(Object("Traffic Light " + name, position: new Vector3(x, 0f, z)), "isDouble", isDouble);
    }

    /// <summary>
    /// A phase of the junction: the car's light; the other lights stay red.
    /// </summary>
    static TrafficLightStateList.TrafficLightState Phase(float duration, TLColor car1)
    {
        // Only car_1 is set; every other light keeps its field's default value.
        return new TrafficLightStateList.TrafficLightState { duration = duration, car_1 = car1 };
    }
}
