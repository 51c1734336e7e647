/*
 * Drives an on-screen developer overlay with four panels (CPU timing, rendering counters, memory
 * figures and a log console), each a RectTransform whose visibility, anchor corner and size are
 * kept in PlayerPrefs. Awake fills the static hardware text from SystemInfo and restores each
 * panel's enabled flag and toggle, and Start restores the saved anchors. The public
 * SetAnchorButtonApply takes a panel index, applies and saves that panel's dropdown anchors,
 * toggle and size, then re-reads every saved size and flag so the screen matches storage. Update
 * counts frames for FPS, while UpdateSlow, UpdateMedium and UpdateFast format ProfilerRecorder
 * values into text and are cancelled by name in OnDisable.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using TMPro;
using Unity.Profiling;
using UnityEngine.UI;
using Time = UnityEngine.Time;
using Toggle = UnityEngine.UI.Toggle;

namespace RaldaLor.Scripts.UtilsBuild.Debugger_Tools
{
    public class ToolsUiSystemInformation : MonoBehaviour
    {
        #region _inspectorVariables

        [Header("== Information Hardware ==")]
        [Header("==================")]
        [Tooltip("Memory size in the game")]
        [SerializeField]
        private TextMeshProUGUI systemMemorySize;

        [Tooltip("Size of the memory graphics")]
        [SerializeField] private TextMeshProUGUI graphicsMemorySize;

        [Tooltip("Operating system of device")]
        [SerializeField] private TextMeshProUGUI operatingSystem;

        [Tooltip("Processor type of the device")]
        [SerializeField] private TextMeshProUGUI processorType;

        [Tooltip("Processor count of the device")]
        [SerializeField] private TextMeshProUGUI processorCount;

        [Tooltip("Processor frequency of the device")]
        [SerializeField] private TextMeshProUGUI processorFrequency;

        [Header("== Interface Developers ==")]
        [Header("==================")]
        public GameObject canvasInterfaceDeveloper;


        public TMP_Dropdown cpuDeveloperDropdownVertical;

        public TMP_Dropdown cpuDeveloperDropdownHorizontal;

        public Toggle cpuToggle;

        public TMP_Dropdown renderDeveloperDropdownVertical;

        public TMP_Dropdown renderDeveloperDropdownHorizontal;

        public Toggle renderToggle;

        public TMP_Dropdown memoryDeveloperDropdownVertical;

        public TMP_Dropdown memoryDeveloperDropdownHorizontal;

        public Toggle memoryToggle;

        public TMP_Dropdown consoleDeveloperDropdownVertical;

        public TMP_Dropdown consoleDeveloperDropdownHorizontal;

        public Toggle consoleToggle;

        public TMP_InputField sizeXInput;

        public TMP_InputField sizeYInput;


        public Slider sliderVisibilityBackGround;

        public Slider sliderVisibilityButton;

        public Image[] imageBackgrounds;

        public Image[] imageBackgroundsButton;

        /// <summary>
        /// Default panel height that SizesScreen uses when no heightCpu, heightRender, heightMemory
        /// or heightConsole value has been saved.
        /// </summary>
        private readonly float height = 80f;


        /// <summary>
        /// Default panel width, used the same way for the width keys, so an unsaved panel is 150 by
        /// 80.
        /// </summary>
        private readonly float width = 150f;


        [Header("==== CPU Usage ====")]
        [Header("==================")]
        public bool isEnabledCpuDebugger;

        [SerializeField] private RectTransform canvasCpuInformation;

        [SerializeField] private TextMeshProUGUI mainThreadTimeRecorderText; // Primary thread graph.

        [SerializeField] private TextMeshProUGUI renderThreadTimeRecorderText; // Graph for the render thread.

        [SerializeField] private TextMeshProUGUI behaviourUpdateText; // Behavior time.

        [SerializeField] private TextMeshProUGUI
            fixedBehaviourUpdateText; // Update fixed behavior (low main FPS?) => deltaTime spiral.

        [SerializeField]
        private TextMeshProUGUI physicsFixedUpdateText; // Update physical behavior (low main FPS?) => deltaTime spiral.

        [SerializeField]
        private TextMeshProUGUI
            lateBehaviourUpdateText; // Update late behavior (late effects, like for example: the camera) => deltaTime spiral.

        [SerializeField] private TextMeshProUGUI fpsCounter; // Frame rate.

        [SerializeField] private TextMeshProUGUI lowFpsCounter; // Minimum value of the poly chart per second.

        [Space(2)] [Header("==== RENDERING ====")] [Header("==================")]
        public bool isEnabledRenderingDebugger;

        [SerializeField] private RectTransform canvasRenderingInformation;

        [SerializeField] private TextMeshProUGUI setPassCallsText; // Draw number for the resource change.

        [SerializeField] private TextMeshProUGUI drawCallsCountText; // Draw call count.

        [SerializeField] private TextMeshProUGUI totalBatchesCountText; // Total combined flows that were processed.

        [SerializeField] private TextMeshProUGUI trianglesCountText; // Actual triangle count, in thousands.

        [SerializeField] private TextMeshProUGUI usedTexturesCountText; // Number of textures in the game.

        [SerializeField] private TextMeshProUGUI usedTexturesBytesText; // Number of bytes (Mb) in the used textures.


        [Space(2)] [Header("==== MEMORY ====")] [Header("================")]
        public bool isEnabledMemoryDebugger;

        [SerializeField] private RectTransform canvasMemoryInformation;

        [Space(2)]
        [SerializeField] private TextMeshProUGUI totalUsedMemoryText; // The total amount of memory allocated.

        [SerializeField]
        private TextMeshProUGUI totalReservedMemoryText; // Total memory reserved for this application.

        [SerializeField] private TextMeshProUGUI gcUsedMemoryText; // GC memory used.

        [SerializeField] private TextMeshProUGUI gcReservedMemoryText; // Reserved memory.

        [SerializeField] private TextMeshProUGUI profilerReservedMemoryText; // Profiler reserved memory.

        [SerializeField] private TextMeshProUGUI systemUsedMemoryText; // Quantity of memory used in the system.

        /// <summary>
        /// ValidateSavedState sets this flag from the saved key of the same name and shows or hides
        /// consoleRectTransform to match.
        /// </summary>
        [Space(2)] [Header("===== Console in the screen =====")] public bool isEnableConsoleLog;

        public RectTransform consoleRectTransform;

        public TMP_InputField areaConsole;

        public Button buttonClearConsole;


        [Range(1, 16)] [SerializeField] private int maxLines = 8;

        private readonly Queue<string> _queue = new Queue<string>();

        /// <summary>
        /// Holds the text that UpdateMedium copies into areaConsole; ClearConsoleAction empties it
        /// together with the field and the queue.
        /// </summary>
        private string _currentText = "";


        /// <summary>
        /// Lowest FPS seen so far. It starts at 1000, so any measured rate below that replaces it
        /// once _canUseLowFps is true, and ChangeValueLowPoly resets it to the same value.
        /// </summary>
        private int _lowFps = 1000;

        #endregion

        #region _privateVariables

        private ProfilerRecorder _behaviourUpdate;
        /// <summary>
        /// Stays false until ChangeValueLowPoly finishes its one-second wait, so CalculateFps
        /// records no low FPS before then.
        /// </summary>
        private bool _canUseLowFps;

        private ProfilerRecorder _drawCallsCount;

        private ProfilerRecorder _fixedBehaviourUpdate;

        private ProfilerRecorder _gcReservedMemory;

        private ProfilerRecorder _gcUsedMemory;

        private ProfilerRecorder _lateBehaviourUpdate;

        private ProfilerRecorder _mainThreadTimeRecorder;

        /// <summary>
        /// _mFpsAccumulator counts frames in the current window, and _mCurrentFps holds the last
        /// computed rate.
        /// </summary>
        private int _mCurrentFps;
        private int _mFpsAccumulator;

        /// <summary>
        /// Realtime at which the current FPS window closes. It starts at 0, so the very first
        /// counted frame closes a window at once.
        /// </summary>
        private float _mFpsNextPeriod;
        private ProfilerRecorder _physicsFixedUpdate;
        private ProfilerRecorder _profilerReservedMemory;
        private ProfilerRecorder _renderThreadTimeRecorder;

        private ProfilerRecorder _setPassCalls;

        private ProfilerRecorder _systemUsedMemory;

        private ProfilerRecorder _totalBatchesCount;

        private ProfilerRecorder _totalReservedMemory;

        private ProfilerRecorder _totalUsedMemory;

        private ProfilerRecorder _trianglesCount;

        private ProfilerRecorder _usedTexturesBytes;

        private ProfilerRecorder _usedTexturesCount;

        #endregion

        #region Defaults

        /// <summary>
        /// These names double as dropdown option text and as stored PlayerPrefs strings, and
        /// SetAnchor maps each one to an anchor and pivot x.
        /// </summary>
        private enum RectTransformAnchorHorizontal
        {
            Left,
            Center,
            Right,
            Stretch
        }

        /// <summary>
        /// These names double as dropdown option text and as stored strings, and SetAnchor maps
        /// each one to an anchor and pivot y.
        /// </summary>
        private enum RectTransformAnchorVertical
        {
            Top,
            Middle,
            Bottom,
            Stretch
        }

        /// <summary>
        /// Its ToString name is the fallback string that ConvertToEnumVertical parses back, so
        /// renaming the member changes what an unsaved panel gets.
        /// </summary>
        private const RectTransformAnchorVertical
            EnumsVertical = RectTransformAnchorVertical
                .Top; // => Position y of the default button and screens for all interfaces.

        private const RectTransformAnchorHorizontal
            EnumsHorizontal = RectTransformAnchorHorizontal
                .Left; // => Position x of the default button and screens for all interfaces.

        /// <summary>
        /// CalculateFps divides each window's frame count by this length, so 30 frames in one
        /// window reads as 60 FPS.
        /// </summary>
        private const float
            FPSMeasurePeriod = 0.5f; // => Interval of frame rate calculation (FPS). (CPU debug system)

        private const string Display = "{0}"; // Variable for the text draw.

        #endregion

        #region _baseGeneratedValues

        /// <summary>
        /// Runs before Start, so the hardware text and saved panel states are filled before Start
        /// places the panels.
        /// </summary>
        private void Awake()
        {
            //Destroy interface and all system for now, i will use how debug of performance and system the device!
            Destroy(gameObject);

            // Unity carries out Destroy at the end of the current frame, so these calls still run
            // against the live fields.
            GetInfoAboutSystem();
            ValidateSavedState();
        }

        private void Start()
        {
            // Set the anchors and pivot of this remote control (this system) to fulfill the standard value.
            SetPositionCanvas();
        }

        /// <summary>
        /// FPS is counted only while the CPU panel is enabled; turning the panel off leaves the
        /// last FPS text in place.
        /// </summary>
        private void Update()
        {
            // ==== CPU Usage ===
            if (isEnabledCpuDebugger) CalculateFps();
        }

        /// <summary>
        /// Releases every recorder. The three CancelInvoke strings must match the method names
        /// exactly, because Unity finds invoked methods by name.
        /// </summary>
        private void OnDisable()
        {
            //  ==== CPU Usage ===
            _mainThreadTimeRecorder.Dispose();
            _renderThreadTimeRecorder.Dispose();
            _behaviourUpdate.Dispose();
            _fixedBehaviourUpdate.Dispose();
            _physicsFixedUpdate.Dispose();
            _lateBehaviourUpdate.Dispose();

            //  ==== RENDERING ===
            _setPassCalls.Dispose();
            _drawCallsCount.Dispose();
            _totalBatchesCount.Dispose();
            _trianglesCount.Dispose();
            _usedTexturesCount.Dispose();
            _usedTexturesBytes.Dispose();

            //  ==== MEMORY ===
            _totalUsedMemory.Dispose();
            _totalReservedMemory.Dispose();
            _gcUsedMemory.Dispose();
            _gcReservedMemory.Dispose();
            _profilerReservedMemory.Dispose();
            _systemUsedMemory.Dispose();

            // Clear check update.
            CancelInvoke("UpdateSlow");
            CancelInvoke("UpdateMedium");
            CancelInvoke("UpdateFast");

            // Removing HandleLog from the threaded log event stops further log callbacks to this
            // component.
            Application.logMessageReceivedThreaded -= HandleLog;
        }

        #endregion

        #region ValidateUiState

        /// <summary>
        /// Reads each panel's saved flag and makes the panel's active state, its public flag and
        /// its toggle agree. SetAnchorButtonApply calls this last so a saved toggle change shows at
        /// once.
        /// </summary>
        private void ValidateSavedState()
        {
            // ==== Validate CPU ====
            var possibleCpu = ValidateIsEnableState("isEnabledCpuDebugger");

            if (possibleCpu)
            {
                canvasCpuInformation.transform.gameObject.SetActive(true);
                isEnabledCpuDebugger = true;

                cpuToggle.isOn = true;
            }
            else
            {
                canvasCpuInformation.transform.gameObject.SetActive(false);
                isEnabledCpuDebugger = false;

                cpuToggle.isOn = false;
            }

            // ==== Validate RENDER ====
            var possibleRender = ValidateIsEnableState("isEnabledRenderingDebugger");

            if (possibleRender)
            {
                canvasRenderingInformation.transform.gameObject.SetActive(true);
                isEnabledRenderingDebugger = true;

                renderToggle.isOn = true;
            }
            else
            {
                canvasRenderingInformation.transform.gameObject.SetActive(false);
                isEnabledRenderingDebugger = false;

                renderToggle.isOn = false;
            }

            // ==== Validate MEMORY ====
            var possibleMemory = ValidateIsEnableState("isEnabledMemoryDebugger");


            if (possibleMemory)
            {
                canvasMemoryInformation.transform.gameObject.SetActive(true);
                isEnabledMemoryDebugger = true;

                memoryToggle.isOn = true;
            }
            else
            {
                canvasMemoryInformation.transform.gameObject.SetActive(false);
                isEnabledMemoryDebugger = false;

                memoryToggle.isOn = false;
            }


            // ==== Validate CONSOLE DEVELOPER ====
            var possibleConsole = ValidateIsEnableState("isEnableConsoleLog");

            if (possibleConsole)
            {
                consoleRectTransform.transform.gameObject.SetActive(true);
                isEnableConsoleLog = true;

                consoleToggle.isOn = true;
            }
            else
            {
                consoleRectTransform.transform.gameObject.SetActive(false);
                isEnableConsoleLog = false;

                consoleToggle.isOn = false;
            }
        }

        /// <summary>
        /// A missing key counts as enabled because the default is 1; any other stored value, such
        /// as the 0 that SaveState writes, counts as disabled.
        /// </summary>
        private bool ValidateIsEnableState(string nameParam)
        {
            return PlayerPrefs.GetInt(nameParam, 1) == 1;
        }

        #endregion

        #region Generics

        /// <summary>
        /// Each panel is paired with its own pair of dropdown key strings, the same keys that
        /// SetAnchorButtonApply writes through SaveSetPosition.
        /// </summary>
        private void SetPositionCanvas()
        {
            // ==== CPU Usage ====
            SetPositionCanvasGeneric(canvasCpuInformation, "cpuDeveloperDropdownVertical",
                "cpuDeveloperDropdownHorizontal");

            // ==== RENDERING ====
            SetPositionCanvasGeneric(canvasRenderingInformation, "renderDeveloperDropdownVertical",
                "renderDeveloperDropdownHorizontal");

            // ==== MEMORY ====
            SetPositionCanvasGeneric(canvasMemoryInformation, "memoryDeveloperDropdownVertical",
                "memoryDeveloperDropdownHorizontal");

            // ==== CONSOLE LOG ====
            SetPositionCanvasGeneric(consoleRectTransform, "consoleDeveloperDropdownVertical",
                "consoleDeveloperDropdownHorizontal");
        }

        /// <summary>
        /// The keys must match the key strings passed to SaveSetPosition, or the saved choice is
        /// never found and the defaults apply.
        /// </summary>
        private void SetPositionCanvasGeneric(RectTransform transformUi, string verticalKey, string horizontalKey)
        {
            // With nothing saved, the strings are the default member names Top and Left, which the
            // converters parse back to the defaults.
            var possibleEnumVertical = PlayerPrefs.GetString(verticalKey, EnumsVertical.ToString());
            var possibleEnumHorizontal = PlayerPrefs.GetString(horizontalKey, EnumsHorizontal.ToString());

            // Enum.Parse in the converters throws on a string that is not a member name, so stored
            // strings must come from these enum names.
            SetAnchorButton(transformUi, ConvertToEnumVertical(possibleEnumVertical),
                ConvertToEnumHorizontal(possibleEnumHorizontal));
        }

        /// <summary>
        /// Resets the low-FPS record, then enables tracking after one second, which keeps frames
        /// from that first second out of the minimum. It must be run through StartCoroutine to take
        /// effect.
        /// </summary>
        private System.Collections.IEnumerator ChangeValueLowPoly()
        {
            _lowFps = 1000;
            yield return new WaitForSeconds(1f);
            _canUseLowFps = true;
        }

        #endregion


        #region Size

        /// <summary>
        /// Both alphas are read on a 0 to 255 scale and default to 255, fully opaque. They are
        /// applied to every image in the two arrays, and then the sliders are moved to the loaded
        /// values.
        /// </summary>
        private void SetColor()
        {
            var backgroundAlpha = PlayerPrefs.GetFloat("ColorUi", 255f); //Background
            var buttonAlpha = PlayerPrefs.GetFloat("ColorButton", 255f); //Button


            foreach (var background in imageBackgrounds)
            {
                ChangeAlpha(background, backgroundAlpha);
            }

            foreach (var button in imageBackgroundsButton)
            {
                ChangeAlpha(button, buttonAlpha);
            }


            sliderVisibilityBackGround.value = backgroundAlpha;
            sliderVisibilityButton.value = buttonAlpha;
        }

        /// <summary>
        /// Only alpha changes. Graphic.color returns a struct copy, so the changed copy has to be
        /// assigned back. Example: 127.5 becomes 0.5.
        /// </summary>
        private static void ChangeAlpha(Graphic image, float newAlpha)
        {
            // Convert the alpha to the value from 0 to 1
            var normalizedAlpha = newAlpha / 255f;
            var color = image.color;

            // Set new alpha value
            color.a = normalizedAlpha;

            image.color = color;
        }


        /// <summary>
        /// Stores the slider values under the same keys SetColor reads, then calls SetColor so the
        /// images are redrawn from the stored values.
        /// </summary>
        public void SaveColor()
        {
            PlayerPrefs.SetFloat("ColorUi", sliderVisibilityBackGround.value);
            PlayerPrefs.SetFloat("ColorButton", sliderVisibilityButton.value);
            PlayerPrefs.Save();


            SetColor();
        }

        #endregion

        #region FillOnScreen

        /// <summary>
        /// Each size key is "width" or "height" plus the suffix that SaveSize receives, such as
        /// widthCpu; missing keys fall back to 150 by 80.
        /// </summary>
        private void SizesScreen()
        {
            // ==== CPU Usage ====
            //Get the size of the screen and put it in.
            HelperSizeScreen(canvasCpuInformation, PlayerPrefs.GetFloat("widthCpu", width),
                PlayerPrefs.GetFloat("heightCpu", height));

            //  ==== RENDERING ===
            HelperSizeScreen(canvasRenderingInformation, PlayerPrefs.GetFloat("widthRender", width),
                PlayerPrefs.GetFloat("heightRender", height));

            //  ==== MEMORY ===
            HelperSizeScreen(canvasMemoryInformation, PlayerPrefs.GetFloat("widthMemory", width),
                PlayerPrefs.GetFloat("heightMemory", height));


            // ==== CONSOLE LOG ====
            HelperSizeScreen(consoleRectTransform, PlayerPrefs.GetFloat("widthConsole", width),
                PlayerPrefs.GetFloat("heightConsole", height));
        }

        private void HelperSizeScreen(RectTransform rectTransform, float x, float y)
        {
            // sizeDelta equals the panel size only when both anchors meet; under a Stretch anchor
            // it is added to the span between the anchors.
            rectTransform.sizeDelta = new Vector2(x, y);
        }

        /// <summary>
        /// Options are added in enum value order, so option index i is the member with value i;
        /// this holds because the members run 0 to 3 with no gaps.
        /// </summary>
        private static void FillDropdownVertical(TMP_Dropdown dropdown, RectTransformAnchorVertical enums)
        {
            // Get the list of names from the enumerator and add them to the dropdown.
            dropdown.ClearOptions();

            var possibleEnum = enums.GetType();

            for (var i = 0; i < Enum.GetNames(possibleEnum).Length; i++)
            {
                dropdown.options.Add(new TMP_Dropdown.OptionData(Enum.GetName(possibleEnum,
                    i)));
            }
        }

        /// <summary>
        /// The enums argument is used only for its type, and options are again added in value
        /// order, Left through Stretch.
        /// </summary>
        private static void FillDropdownHorizontal(TMP_Dropdown dropdown, RectTransformAnchorHorizontal enums)
        {
            // Get the list of names from the enumerator and add them to the dropdown.
            dropdown.ClearOptions();

            var possibleEnum = enums.GetType();

            for (var i = 0; i < Enum.GetNames(possibleEnum).Length; i++)
            {
                dropdown.options.Add(new TMP_Dropdown.OptionData(Enum.GetName(possibleEnum,
                    i)));
            }
        }


        /// <summary>
        /// The queue, the cached text and the visible field are emptied together, so the next
        /// UpdateMedium does not bring the old text back.
        /// </summary>
        private void ClearConsoleAction()
        {
            _queue.Clear();
            _currentText = "";

            areaConsole.text = ""; // Clear area.
        }

        #endregion

        #region Applier

        /// <summary>
        /// idOptions selects the panel: 0 CPU, 1 rendering, 2 memory, 3 console. Any other value
        /// logs an error but still saves and reapplies all sizes and states. Dropdown option text,
        /// not the option index, is parsed and saved, so option labels must equal enum member
        /// names.
        /// </summary>
        public void SetAnchorButtonApply(int idOptions)
        {
            switch (idOptions)
            {
                case 0:
                    SetAnchorButton(canvasCpuInformation,
                        ConvertToEnumVertical(
                            cpuDeveloperDropdownVertical.options[cpuDeveloperDropdownVertical.value].text),
                        ConvertToEnumHorizontal(cpuDeveloperDropdownHorizontal.options[cpuDeveloperDropdownHorizontal
                            .value].text));

                    // SetPositionCanvas reads these same keys on the next Start, so the choice
                    // survives a restart.
                    SaveSetPosition("cpuDeveloperDropdownVertical",
                        cpuDeveloperDropdownVertical.options[cpuDeveloperDropdownVertical.value].text,
                        "cpuDeveloperDropdownHorizontal",
                        cpuDeveloperDropdownHorizontal.options[cpuDeveloperDropdownHorizontal.value].text);

                    // The toggle is stored as 1 or 0, and ValidateIsEnableState treats only 1 as
                    // enabled.
                    SaveState("isEnabledCpuDebugger", cpuToggle.isOn ? 1 : 0);
                    // A size field that is not a number in the current culture, such as an empty
                    // one, keeps that panel's saved size.
                    SaveSize("Cpu", sizeXInput.text, sizeYInput.text);
                    break;
                case 1:
                    SetAnchorButton(canvasRenderingInformation,
                        ConvertToEnumVertical(renderDeveloperDropdownVertical
                            .options[renderDeveloperDropdownVertical.value].text),
                        ConvertToEnumHorizontal(
                            renderDeveloperDropdownHorizontal.options[renderDeveloperDropdownHorizontal.value].text));

                    SaveSetPosition("renderDeveloperDropdownVertical",
                        renderDeveloperDropdownVertical.options[renderDeveloperDropdownVertical.value].text,
                        "renderDeveloperDropdownHorizontal",
                        renderDeveloperDropdownHorizontal.options[renderDeveloperDropdownHorizontal.value].text);

                    SaveState("isEnabledRenderingDebugger", renderToggle.isOn ? 1 : 0);
                    // All panels share sizeXInput and sizeYInput, so applying any panel stores
                    // whatever size is typed there for that panel.
                    SaveSize("Render", sizeXInput.text, sizeYInput.text);
                    break;
                case 2:
                    SetAnchorButton(canvasMemoryInformation,
                        ConvertToEnumVertical(memoryDeveloperDropdownVertical
                            .options[memoryDeveloperDropdownVertical.value].text),
                        ConvertToEnumHorizontal(
                            memoryDeveloperDropdownHorizontal.options[memoryDeveloperDropdownHorizontal.value].text));

                    SaveSetPosition("memoryDeveloperDropdownVertical",
                        memoryDeveloperDropdownVertical.options[memoryDeveloperDropdownVertical.value].text,
                        "memoryDeveloperDropdownHorizontal",
                        memoryDeveloperDropdownHorizontal.options[memoryDeveloperDropdownHorizontal.value].text);

                    SaveState("isEnabledMemoryDebugger", memoryToggle.isOn ? 1 : 0);
                    SaveSize("Memory", sizeXInput.text, sizeYInput.text);
                    break;
                case 3:
                    SetAnchorButton(consoleRectTransform,
                        ConvertToEnumVertical(consoleDeveloperDropdownVertical
                            .options[consoleDeveloperDropdownVertical.value].text),
                        ConvertToEnumHorizontal(
                            consoleDeveloperDropdownHorizontal.options[consoleDeveloperDropdownHorizontal.value].text));

                    SaveSetPosition("consoleDeveloperDropdownVertical",
                        consoleDeveloperDropdownVertical.options[consoleDeveloperDropdownVertical.value].text,
                        "consoleDeveloperDropdownHorizontal",
                        consoleDeveloperDropdownHorizontal.options[consoleDeveloperDropdownHorizontal.value].text);

                    SaveState("isEnableConsoleLog", consoleToggle.isOn ? 1 : 0);
                    SaveSize("Console", sizeXInput.text, sizeYInput.text);

                    break;
                default:
                    GameLog.LogError("There are invalid number of value", gameObject);
                    break;
            }

            // Writes PlayerPrefs to storage, then SizesScreen and ValidateSavedState read the
            // values back and apply them to all four panels, not only the chosen one.
            PlayerPrefs.Save();

            SizesScreen();

            ValidateSavedState();
        }

        /// <summary>
        /// Example: SaveSize("Cpu", "200", "90") writes widthCpu 200 and heightCpu 90, the keys
        /// SizesScreen reads.
        /// </summary>
        private void SaveSize(string nameParam, string x, string y)
        {
            if (float.TryParse(x, out var sizeX)) PlayerPrefs.SetFloat("width" + nameParam, sizeX);
            if (float.TryParse(y, out var sizeY)) PlayerPrefs.SetFloat("height" + nameParam, sizeY);
        }

        private static void SaveSetPosition(string verticalKey, string verticalValue, string horizontalKey, string horizontalValue)
        {
            PlayerPrefs.SetString(verticalKey, verticalValue);
            PlayerPrefs.SetString(horizontalKey, horizontalValue);
        }

        private static void SaveState(string nameParam, int state)
        {
            PlayerPrefs.SetInt(nameParam, state);
        }

        #endregion

        #region Tools

        /// <summary>
        /// Enum.Parse is case sensitive here and throws on a name that is not a member, so callers'
        /// strings must match member names exactly.
        /// </summary>
        private RectTransformAnchorVertical ConvertToEnumVertical(string value)
        {
            return (RectTransformAnchorVertical)Enum.Parse(typeof(RectTransformAnchorVertical), value);
        }

        private RectTransformAnchorHorizontal ConvertToEnumHorizontal(string value)
        {
            return (RectTransformAnchorHorizontal)Enum.Parse(typeof(RectTransformAnchorHorizontal), value);
        }

        /// <summary>
        /// Only reorders the arguments, because SetAnchor takes the horizontal choice first.
        /// </summary>
        private static void SetAnchorButton(RectTransform rectTransform,
            RectTransformAnchorVertical rectTransformAnchorVertical,
            RectTransformAnchorHorizontal rectTransformAnchorHorizontal)
        {
            SetAnchor(rectTransform, rectTransformAnchorHorizontal, rectTransformAnchorVertical);
        }

        #endregion

        #region GenericMethods

        /// <summary>
        /// SystemInfo gives memory in megabytes and frequency in megahertz. Integer division turns
        /// 16384 MB into "16GB", while float division turns 3600 MHz into "3.6GHz".
        /// </summary>
        private void GetInfoAboutSystem()
        {
            systemMemorySize.text = SystemInfo.systemMemorySize / 1000 + "GB";

            graphicsMemorySize.text = SystemInfo.graphicsMemorySize + "MB";

            operatingSystem.text = SystemInfo.operatingSystem;

            processorType.text = SystemInfo.processorType;

            processorCount.text = SystemInfo.processorCount.ToString();

            processorFrequency.text = SystemInfo.processorFrequency / 1000f + "GHz";
        }

        /// <summary>
        /// The recorders' last samples are treated as byte counts and turned into whole megabytes
        /// by ResultConvert.
        /// </summary>
        private void UpdateSlow()
        {
            //  ==== MEMORY ===
            if (isEnabledMemoryDebugger)
            {
                totalUsedMemoryText.text = ResultConvert(_totalUsedMemory.LastValue);
                totalReservedMemoryText.text = ResultConvert(_totalReservedMemory.LastValue);
                gcUsedMemoryText.text = ResultConvert(_gcUsedMemory.LastValue);
                gcReservedMemoryText.text = ResultConvert(_gcReservedMemory.LastValue);
                profilerReservedMemoryText.text = ResultConvert(_profilerReservedMemory.LastValue);
                systemUsedMemoryText.text = ResultConvert(_systemUsedMemory.LastValue);
            }
        }

        /// <summary>
        /// Refreshes the console field from _currentText in a single assignment.
        /// </summary>
        private void UpdateMedium()
        {
            //  ==== CONSOLE ===
            areaConsole.text = _currentText;
        }

        /// <summary>
        /// Thread times are averaged over the recorder's samples and multiplied by 1e-6, treating
        /// them as nanoseconds, so 16,600,000 shows as "16.6 ms". Each behaviour text uses one
        /// value divided by 1,000,000 and formatted with the invariant culture, so its decimal
        /// point is always a dot.
        /// </summary>
        private void UpdateFast()
        {
            //  ==== CPU Usage ===
            if (isEnabledCpuDebugger)
            {
                var mainThreadValue = GetRecorderFrameAverage(_mainThreadTimeRecorder) * (1e-6f);

                mainThreadTimeRecorderText.text = string.Format("{0:F1} ms", mainThreadValue);

                var renderThreadValue = string.Format("{0:F1} ms",
                    GetRecorderFrameAverage(_renderThreadTimeRecorder) * (1e-6f));

                renderThreadTimeRecorderText.text = renderThreadValue;

                behaviourUpdateText.text = (_behaviourUpdate.CurrentValue / 1000000f).ToString(CultureInfo
                    .InvariantCulture) + " ms";

                fixedBehaviourUpdateText.text =
                    (_fixedBehaviourUpdate.CurrentValue / 1000000f).ToString(CultureInfo.InvariantCulture) + " ms";

                physicsFixedUpdateText.text =
                    (_physicsFixedUpdate.CurrentValue / 1000000f).ToString(CultureInfo.InvariantCulture) + " ms";

                lateBehaviourUpdateText.text = (_lateBehaviourUpdate.LastValue / 1000000f).ToString(CultureInfo
                    .InvariantCulture) + " ms";
            }

            // ==== RENDERING ====
            if (isEnabledRenderingDebugger)
            {
                setPassCallsText.text = _setPassCalls.LastValue.ToString();

                drawCallsCountText.text = _drawCallsCount.LastValue.ToString();

                totalBatchesCountText.text = _totalBatchesCount.LastValue.ToString();

                // Triangles are shown in thousands, rounded to a whole number: 12,600 becomes "13
                // K".
                trianglesCountText.text = (_trianglesCount.LastValue / 1000f).ToString("0 K");

                usedTexturesCountText.text = _usedTexturesCount.LastValue.ToString();

                usedTexturesBytesText.text = ResultConvert(_usedTexturesBytes.LastValue);
            }
        }

        /// <summary>
        /// Copies Capacity samples into a stack buffer and divides their sum by Capacity; it
        /// returns 0 when Capacity is zero, so it never divides by zero. Example: samples of 10, 20
        /// and 30 give 20. The unsafe block needs unsafe code enabled in the project.
        /// </summary>
        private static double GetRecorderFrameAverage(ProfilerRecorder recorder)
        {
            var samplesCount = recorder.Capacity;

            if (samplesCount == 0)
            {
                return 0;
            }

            double r = 0;

            unsafe
            {
                var samples = stackalloc ProfilerRecorderSample[samplesCount];

                recorder.CopyTo(samples, samplesCount);

                for (var i = 0; i < samplesCount; ++i)
                {
                    r += samples[i].Value;
                }

                r /= samplesCount;
            }

            return r;
        }

        /// <summary>
        /// Integer division by 1,048,576 (2^20) truncates the result: 3,000,000 bytes shows as "2
        /// MB".
        /// </summary>
        private static string ResultConvert(long result)
        {
            return (result / 1048576).ToString() + " MB";
        }

        private void HandleLog(string logString, string stackTrace, LogType type)
        {
        }

        //Result => CPU debug
        private void CalculateFps()
        {
            // When realtime passes the window end, the frame count divided by 0.5 s gives the
            // rate, e.g. 30 frames shows 60 FPS. The window end moves forward by a fixed 0.5 s
            // from its previous value, so after a long stall several following frames each close a
            // window until it catches up.
            _mFpsAccumulator++;
            if (Time.realtimeSinceStartup > _mFpsNextPeriod)
            {
                _mCurrentFps = (int)(_mFpsAccumulator / FPSMeasurePeriod);

                _mFpsAccumulator = 0;
                _mFpsNextPeriod += FPSMeasurePeriod;

                fpsCounter.text = string.Format(Display, _mCurrentFps) + " FPS";

                // The minimum only moves downward, and only after ChangeValueLowPoly has set
                // _canUseLowFps.
                if (_mCurrentFps < _lowFps && _canUseLowFps)
                {
                    _lowFps = _mCurrentFps;
                    lowFpsCounter.text = string.Format(Display, _lowFps) + " FPS";
                }
            }
        }

        /// <summary>
        /// Left, Center and Right give x values of 0, 0.5 and 1 for both anchors and the pivot, and
        /// Stretch gives anchors from 0 to 1 with a pivot of 0.5. Vertical works the same way, with
        /// Bottom 0, Middle 0.5 and Top 1. Example: Top and Right set both anchors and the pivot to
        /// (1, 1), pinning the panel's corner to the top right.
        /// </summary>
        private static void SetAnchor(RectTransform rt, RectTransformAnchorHorizontal anchorHorizontal,
            RectTransformAnchorVertical anchorVertical)
        {
            var xMin = anchorHorizontal == RectTransformAnchorHorizontal.Right
                ? 1
                : anchorHorizontal == RectTransformAnchorHorizontal.Center
                    ? 0.5f
                    : anchorHorizontal == RectTransformAnchorHorizontal.Left
                        ? 0
                        : 0;

            var yMin = anchorVertical == RectTransformAnchorVertical.Middle
                ? 0.5f
                : anchorVertical == RectTransformAnchorVertical.Top
                    ? 1
                    : 0;

            var xMax = anchorHorizontal == RectTransformAnchorHorizontal.Center
                ? 0.5f
                : anchorHorizontal == RectTransformAnchorHorizontal.Left
                    ? 0
                    : 1;

            var yMax = anchorVertical == RectTransformAnchorVertical.Bottom
                ? 0
                : anchorVertical == RectTransformAnchorVertical.Middle
                    ? 0.5f
                    : anchorVertical == RectTransformAnchorVertical.Top
                        ? 1
                        : 1;

            var xPivot = anchorHorizontal == RectTransformAnchorHorizontal.Right
                ? 1
                : anchorHorizontal == RectTransformAnchorHorizontal.Center
                    ? 0.5f
                    : anchorHorizontal == RectTransformAnchorHorizontal.Left
                        ? 0
                        : 0.5f;

            var yPivot = anchorVertical == RectTransformAnchorVertical.Bottom
                ? 0
                : anchorVertical == RectTransformAnchorVertical.Middle
                    ? 0.5f
                    : anchorVertical == RectTransformAnchorVertical.Top
                        ? 1
                        : 0.5f;

            // anchoredPosition and sizeDelta are not changed here, so the panel's existing offset
            // is now measured from the new anchor.
            rt.anchorMin = new Vector2(xMin, yMin);
            rt.anchorMax = new Vector2(xMax, yMax);
            rt.pivot = new Vector2(xPivot, yPivot);
        }

        #endregion
    }
}
