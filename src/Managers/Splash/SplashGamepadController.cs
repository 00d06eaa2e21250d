/*
 * Drives gamepad and keyboard navigation for the splash modal through a logical cursor of zone,
 * row and column, rather than through Unity's automatic navigation. Each frame, UpdateNavigation
 * reads input and moves the cursor through HandleDirectionMove. GetTargetSelectable turns the
 * cursor into a control, and SetFocus applies it: it selects the control, scrolls the mod list to
 * it and places a drawn reticle. Selection changes made outside this class, such as by the mouse,
 * are fed back into the cursor by SyncZoneFromSelectable. Initialize creates the reticle and
 * legend, and OnDestroy removes them.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Valheim.SettingsGui;

namespace Belriro.Common.Managers.Splash
{
    /// <summary>
    /// Keeps no state beyond its own fields. The modal supplies every button, toggle, scroll rect
    /// and the overlay flag it reads.
    /// </summary>
    internal class SplashGamepadController
    {
        private readonly SplashModalComponent _modal;
        /// <summary>
        /// Parent of the reticle and legend. AttachFocusReticle works in this rect's local space,
        /// and mouse sync counts only its descendants as part of the modal.
        /// </summary>
        private readonly RectTransform _envelopeRt;

        /// <summary>
        /// Four-edge frame made once in Initialize and moved over the focused control; it stays a
        /// child of the envelope.
        /// </summary>
        private GameObject _focusReticle;
        private GameObject _legendGo;
        /// <summary>
        /// Null until CreateGamepadLegend runs, so UpdateLegend does nothing before Initialize.
        /// </summary>
        private TextMeshProUGUI _legendText;
        /// <summary>
        /// Last control focused by SetFocus or taken over from the EventSystem. It is used for
        /// submit, for placing the reticle and for hiding the previous control's tooltip.
        /// </summary>
        private Selectable _currentSelected;

        /// <summary>
        /// Gamepad state seen on the previous call. UpdateNavigation shows or hides the legend and
        /// reticle only when the current state differs from it.
        /// </summary>
        private bool _wasGamepadActive = false;
        private int _heldDirection = 0; // 0=None, 1=Up, 2=Down, 3=Left, 4=Right
        /// <summary>
        /// Unscaled time at which a held direction fires again; it is reset to zero whenever no
        /// direction is held.
        /// </summary>
        private float _nextRepeatTime = 0f;

        /// <summary>
        /// Minimum left-stick deflection on either axis before it counts as a direction; the d-pad
        /// is checked first and wins over the stick.
        /// </summary>
        private const float StickDeadzone = 0.55f;
        /// <summary>
        /// Auto-repeat timing in unscaled seconds: a press at t=1.00 fires at once, again at 1.38,
        /// then at 1.56, 1.74 and so on while held.
        /// </summary>
        private const float InitialRepeatDelay = 0.38f;
        private const float RepeatInterval = 0.18f;
        /// <summary>
        /// Normalized scroll per second at full right-stick deflection. At 60 fps, a full push
        /// moves about 2.5 × 1/60 ≈ 0.042 per frame, so it crosses the whole list in about 0.4
        /// seconds.
        /// </summary>
        private const float ScrollSpeed = 2.5f;

        /// <summary>
        /// Index into ModRowButtons, used only while the zone is 0. Each row holds two selectables,
        /// picked by column 0 or 1.
        /// </summary>
        private int _currentRow = 0;
        /// <summary>
        /// Frame and unscaled time of the last accepted submit; SubmitCurrent uses them to drop
        /// repeated submits.
        /// </summary>
        private int _lastSubmitFrame = -1;
        private float _lastSubmitTime = -1f;
        private int _currentZone = 4; // 0=Rows, 1=Donate, 2=DossierDiscord, 3=Toggles, 4=Footer

        // Spatial grid position: col 0 = ignore/primary, col 1 = send-errors, col 2 = telemetry
        private int _currentCol = 1;

        /// <summary>
        /// Only stores references; nothing is created until Initialize runs.
        /// </summary>
        public SplashGamepadController(SplashModalComponent modal, RectTransform envelopeRt)
        {
            _modal = modal;
            _envelopeRt = envelopeRt;
        }

        /// <summary>
        /// Builds the hidden reticle and legend under the envelope. Call it once before anything
        /// else, since later code checks these objects for null and skips work without them.
        /// </summary>
        public void Initialize()
        {
            _focusReticle = CreateFocusReticle(_envelopeRt);
            CreateGamepadLegend(_envelopeRt);
        }

        /// <summary>
        /// Destroys only the two objects this controller created; the modal's own controls are left
        /// alone.
        /// </summary>
        public void OnDestroy()
        {
            if (_focusReticle != null)
                UnityEngine.Object.Destroy(_focusReticle);
            if (_legendGo != null)
                UnityEngine.Object.Destroy(_legendGo);
        }

        /// <summary>
        /// Resets the cursor to footer column 1, the OK button, so every opening starts in the same
        /// place. Without an active gamepad, no focus is forced and the reticle stays hidden.
        /// </summary>
        public void OnModalOpened()
        {
            _currentZone = 4;
            _currentCol = 1;
            _currentRow = 0;

            // Records the mode here so the next UpdateNavigation call does not see a change and
            // redo this work.
            bool isGamepad = IsGamepadActive();
            _wasGamepadActive = isGamepad;

            if (_legendGo != null)
            {
                _legendGo.SetActive(isGamepad);
                if (isGamepad) UpdateLegend(_modal.IsPrivacyOverlayVisible);
            }

            if (isGamepad)
            {
                FocusCurrent();
            }
            else
            {
                if (_focusReticle != null) _focusReticle.SetActive(false);
            }
        }

        /// <summary>
        /// Keeps the cursor valid after the mod list changes. With no rows it moves to Donate; a
        /// row index past the end is clamped to the last row, so row 7 with 5 rows becomes row 4.
        /// </summary>
        public void OnRowsRebuilt()
        {
            if (_currentZone == 0)
            {
                if (_modal.ModRowButtons.Count == 0)
                {
                    _currentZone = 1;
                    _currentCol = 0;
                }
                else if (_currentRow >= _modal.ModRowButtons.Count)
                {
                    _currentRow = _modal.ModRowButtons.Count - 1;
                }
            }

            if (IsGamepadActive()) FocusCurrent();
        }

        /// <summary>
        /// While the privacy overlay is up, focus is pinned to the privacy-policy button. When the
        /// overlay closes, the cursor returns to footer column 0, which resolves to that same
        /// button.
        /// </summary>
        public void OnPrivacyOverlayToggled(bool isPrivacyVisible)
        {
            UpdateLegend(isPrivacyVisible);

            if (isPrivacyVisible)
            {
                if (_modal.BtnPrivacyPolicy != null)
                    SetFocus(_modal.BtnPrivacyPolicy);
            }
            else
            {
                _currentZone = 4;
                _currentCol = 0;
                FocusCurrent();
            }
        }

        /// <summary>
        /// Per-frame entry point. The order is: mode change, close, right-stick scroll, mouse
        /// selection sync, submit, then directional moves. A close or submit ends the call before a
        /// move can change focus. Button checks are edge-triggered for the current frame, so
        /// presses are caught only if this runs every frame.
        /// </summary>
        public void UpdateNavigation()
        {
            bool isGamepad = IsGamepadActive();

            // On a switch to gamepad, an existing selection keeps its place and only gets the
            // reticle back; the cursor is re-resolved only when nothing was selected yet.
            if (isGamepad != _wasGamepadActive)
            {
                _wasGamepadActive = isGamepad;

                if (_legendGo != null)
                {
                    _legendGo.SetActive(isGamepad);
                    if (isGamepad) UpdateLegend(_modal.IsPrivacyOverlayVisible);
                }

                if (isGamepad)
                {
                    if (_currentSelected == null) FocusCurrent();
                    else AttachFocusReticle(_focusReticle, _currentSelected);
                }
                else
                {
                    if (_focusReticle != null) _focusReticle.SetActive(false);
                }
            }

            // Escape / B to close
            if (Input.GetKeyDown(KeyCode.Escape) || ZInput.GetKeyDown(KeyCode.Escape, true) || (Keyboard.current != null && Keyboard.current.escapeKey.wasPressedThisFrame) || IsButtonDownB() || (ZInput.instance != null && (ZInput.GetButtonDown("JoyMenu") || ZInput.GetButtonDown("JoyRadialClose"))))
            {
                // Escape from three keyboard sources, or B and the two joystick bindings, reach
                // this branch. With the privacy overlay open, the press only hides the overlay;
                // the modal itself closes on a later press.
                if (_modal.IsPrivacyOverlayVisible)
                {
                    _modal.HidePrivacyOverlay();
                    return;
                }

                // Returns right after closing so no scroll, submit or move is applied to a modal
                // that is closing.
                ModSplashManager.CloseModal();
                return;
            }

            // Right stick manual scroll
            HandleRightStickScrolling();

            // Sync selection from mouse hover
            if (EventSystem.current != null)
            {
                // Selection can change through mouse hover or clicks. If it left the modal or was
                // cleared, gamepad mode takes it back to the tracked control. Otherwise a new
                // control inside the modal becomes the cursor position, except scrollbars, so
                // dragging one does not move the cursor.
                var selectedGo = EventSystem.current.currentSelectedGameObject;
                if (selectedGo == null || !selectedGo.transform.IsChildOf(_envelopeRt))
                {
                    if (isGamepad && _currentSelected != null && _currentSelected.gameObject.activeInHierarchy)
                        EventSystem.current.SetSelectedGameObject(_currentSelected.gameObject);
                }
                else
                {
                    var sel = selectedGo.GetComponent<Selectable>();
                    if (sel != null && sel != _currentSelected && !(sel is Scrollbar))
                    {
                        if (sel.gameObject.activeInHierarchy) SyncZoneFromSelectable(sel);
                    }
                }
            }

            // Submit (A / Enter)
            if (IsButtonDownA() || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                // Returning here means no directional move is applied in the same frame as a
                // submit.
                SubmitCurrent();
                return;
            }

            // Directional navigation with auto-repeat
            if (GetDirectionInput(out bool up, out bool down, out bool left, out bool right))
                HandleDirectionMove(up, down, left, right);

            // Reposition reticle
            if (isGamepad && _currentSelected != null && _currentSelected.gameObject.activeInHierarchy)
                AttachFocusReticle(_focusReticle, _currentSelected);
            else if (!isGamepad && _focusReticle != null)
                _focusReticle.SetActive(false);
        }

        /// <summary>
        /// Scrolls whichever list is showing: the privacy text while its overlay is open, otherwise
        /// the mod list. Scaling by unscaled frame time keeps the speed steady when timeScale
        /// changes. A positive delta raises verticalNormalizedPosition toward the top, and the
        /// result is clamped to 0..1.
        /// </summary>
        private void HandleRightStickScrolling()
        {
            float scrollDelta = GetRightStickScrollDelta();
            // Same 0.15 cutoff that GetRightStickScrollDelta applies, so any non-zero value it
            // returns passes this check.
            if (Mathf.Abs(scrollDelta) > 0.15f)
            {
                ScrollRect activeScroll = _modal.IsPrivacyOverlayVisible ? _modal.PrivacyScrollRect : _modal.ModListScrollRect;
                if (activeScroll != null && activeScroll.content != null)
                {
                    float change = scrollDelta * ScrollSpeed * Time.unscaledDeltaTime;
                    activeScroll.verticalNormalizedPosition += change;
                    activeScroll.verticalNormalizedPosition = Mathf.Clamp01(activeScroll.verticalNormalizedPosition);
                }
            }
        }

        /// <summary>
        /// Moves the cursor one step, then focuses the result. Only one direction is handled per
        /// call, checked in the order down, up, left, right. Vertical moves walk the zones as a
        /// loop: rows top to bottom, Donate, Dossier/Discord, toggles, footer, then back to the
        /// first row, or to Donate when there are no rows.
        /// </summary>
        private void HandleDirectionMove(bool up, bool down, bool left, bool right)
        {
            // The overlay has one focusable button, so any direction just re-focuses it.
            if (_modal.IsPrivacyOverlayVisible)
            {
                if (_modal.BtnPrivacyPolicy != null) SetFocus(_modal.BtnPrivacyPolicy);
                return;
            }

            int rowCount = _modal.ModRowButtons.Count;

            if (down)
            {
                switch (_currentZone)
                {
                    case 0:
                        if (_currentRow + 1 < rowCount) _currentRow++;
                        else
                        {
                            _currentZone = 1;
                            _currentCol = 0;
                        }

                        break;
                    case 1:
                        _currentZone = 2;
                        _currentCol = 0;
                        break;
                    case 2:
                        _currentZone = 3;
                        // Dossier (column 0) leads to the Show-on-startup toggle; Discord (column
                        // 1) leads to the send-errors toggle.
                        _currentCol = _currentCol == 0 ? 0 : 1;
                        break;
                    case 3:
                        _currentZone = 4;
                        // From the toggles, Show-on-startup leads to the privacy-policy button;
                        // send-errors and telemetry both lead to OK.
                        _currentCol = _currentCol == 0 ? 0 : 1;
                        break;
                    case 4:
                    default:
                        if (rowCount > 0)
                        {
                            _currentZone = 0;
                            _currentRow = 0;
                            // The footer column carries over, so OK (column 1) lands on the
                            // right-hand button of the first row.
                            _currentCol = Mathf.Clamp(_currentCol, 0, 1);
                        }
                        else
                        {
                            _currentZone = 1;
                            _currentCol = 0;
                        }

                        break;
                }

                FocusCurrent();
                return;
            }

            if (up)
            {
                switch (_currentZone)
                {
                    case 4:
                        _currentZone = 3;
                        // Going up from the footer, OK maps to the telemetry toggle in column 2
                        // and the privacy-policy button maps to column 0.
                        _currentCol = _currentCol == 0 ? 0 : 2;
                        break;
                    case 3:
                        _currentZone = 2;
                        // Toggle column 0 leads to Dossier; columns 1 and 2 both lead to Discord.
                        _currentCol = _currentCol == 0 ? 0 : 1;
                        break;
                    case 2:
                        _currentZone = 1;
                        _currentCol = 0;
                        break;
                    case 1:
                        if (rowCount > 0)
                        {
                            _currentZone = 0;
                            // Entering the rows from below starts on the last row's left button.
                            _currentRow = rowCount - 1;
                            _currentCol = 0;
                        }
                        else
                        {
                            _currentZone = 4;
                            _currentCol = 1;
                        }

                        break;
                    case 0:
                    default:
                        if (_currentRow - 1 >= 0) _currentRow--;
                        else
                        {
                            _currentZone = 4;
                            // Leaving the top row wraps to the footer and keeps the side, so
                            // column 1 lands on OK.
                            _currentCol = _currentCol == 0 ? 0 : 1;
                        }

                        break;
                }

                FocusCurrent();
                return;
            }

            if (left)
            {
                // Left jumps to column 0 in every zone except the toggle row, which steps one
                // column at a time and stops at 0.
                switch (_currentZone)
                {
                    case 0:
                        _currentCol = 0;
                        break;
                    case 1:
                        _currentCol = 0;
                        break;
                    case 2:
                        _currentCol = 0;
                        break;
                    case 3:
                        _currentCol = Mathf.Max(0, _currentCol - 1);
                        break;
                    case 4:
                    default:
                        _currentCol = 0;
                        break;
                }

                FocusCurrent();
                return;
            }

            if (right)
            {
                // Right jumps to column 1 in two-slot zones. The toggle row steps up to at most
                // column 2. Donate is the only control in its zone, so it keeps column 0.
                switch (_currentZone)
                {
                    case 0:
                        _currentCol = 1;
                        break;
                    case 1:
                        _currentCol = 0;
                        break;
                    case 2:
                        _currentCol = 1;
                        break;
                    case 3:
                        _currentCol = Mathf.Min(2, _currentCol + 1);
                        break;
                    case 4:
                    default:
                        _currentCol = 1;
                        break;
                }

                FocusCurrent();
            }
        }

        /// <summary>
        /// A null target leaves the current focus unchanged.
        /// </summary>
        private void FocusCurrent()
        {
            Selectable target = GetTargetSelectable();
            if (target != null) SetFocus(target);
        }

        /// <summary>
        /// Maps zone and column to a control. The row index is clamped as a guard. Zone 0 with no
        /// rows rewrites the zone to Donate, so later moves start from there. In the toggle row,
        /// any column other than 0 or 1 resolves to the telemetry toggle.
        /// </summary>
        private Selectable GetTargetSelectable()
        {
            if (_modal.IsPrivacyOverlayVisible)
                return _modal.BtnPrivacyPolicy;

            int rowCount = _modal.ModRowButtons.Count;

            switch (_currentZone)
            {
                case 0:
                    if (rowCount > 0)
                    {
                        int idx = Mathf.Clamp(_currentRow, 0, rowCount - 1);
                        var pair = _modal.ModRowButtons[idx];
                        return _currentCol == 0 ? pair.Item1 : pair.Item2;
                    }

                    _currentZone = 1;
                    return _modal.BtnDonate;
                case 1:
                    return _modal.BtnDonate;
                case 2:
                    return _currentCol == 0 ? _modal.BtnDossier : _modal.BtnDiscord;
                case 3:
                    return _currentCol switch
                    {
                        0 => _modal.ShowStartupToggle,
                        1 => _modal.SendErrorsToggle,
                        _ => _modal.EnableTelemetryToggle
                    };
                case 4:
                default:
                    return _currentCol == 0 ? _modal.BtnPrivacyPolicy : _modal.BtnOk;
            }
        }

        /// <summary>
        /// Moves focus to one control and keeps the visuals in step. The previous control gets its
        /// deselect and tooltip-hide; the new one gets select and tooltip-show. The mod list
        /// scrolls to the new control and the reticle moves onto it. Inactive targets are ignored,
        /// so focus never lands on a hidden control.
        /// </summary>
        private void SetFocus(Selectable target)
        {
            if (target == null || !target.gameObject.activeInHierarchy) return;

            if (_currentSelected != null && _currentSelected != target)
            {
                // CyberButton select and deselect handlers are called directly with null event
                // data, in addition to Unity's own Select.
                CyberButton prevCb = _currentSelected.GetComponent<CyberButton>();
                if (prevCb != null) prevCb.OnDeselect(null);

                if (_currentSelected == _modal.SendErrorsToggle && _modal.SendErrorsTooltip != null)
                    _modal.SendErrorsTooltip.HideTooltip();
                else if (_currentSelected == _modal.EnableTelemetryToggle && _modal.TelemetryTooltip != null)
                    _modal.TelemetryTooltip.HideTooltip();
            }

            _currentSelected = target;

            // Setting navigation to None on the target stops the EventSystem from moving the
            // selection itself on move events, so only this controller changes focus.
            var nav = target.navigation;
            nav.mode = Navigation.Mode.None;
            target.navigation = nav;

            target.Select();
            if (EventSystem.current != null) EventSystem.current.SetSelectedGameObject(target.gameObject);

            CyberButton cb = target.GetComponent<CyberButton>();
            if (cb != null) cb.OnSelect(null);

            if (target == _modal.SendErrorsToggle && _modal.SendErrorsTooltip != null)
                _modal.SendErrorsTooltip.ShowTooltip();
            else if (target == _modal.EnableTelemetryToggle && _modal.TelemetryTooltip != null)
                _modal.TelemetryTooltip.ShowTooltip();

            RectTransform targetRt = target.transform as RectTransform;
            // Only controls inside the mod list content trigger auto-scroll.
            if (targetRt != null && _modal.ModListScrollRect != null && targetRt.IsChildOf(_modal.ModListScrollRect.content))
                EnsureVisible(_modal.ModListScrollRect, targetRt);

            AttachFocusReticle(_focusReticle, target);
        }

        /// <summary>
        /// Sends a UI submit event to the current control, falling back to the cursor's target.
        /// Nothing is sent when the control is non-interactable or inactive. A second submit in the
        /// same frame or within 0.2 s is dropped: after a submit at t=5.00, one at 5.15 is ignored
        /// and one at 5.25 goes through.
        /// </summary>
        private void SubmitCurrent()
        {
            Selectable target = _currentSelected != null ? _currentSelected : GetTargetSelectable();
            if (target == null || !target.interactable || !target.gameObject.activeInHierarchy) return;

            int frame = Time.frameCount;
            float time = Time.unscaledTime;
            if (frame == _lastSubmitFrame || time - _lastSubmitTime < 0.2f) return;

            _lastSubmitFrame = frame;
            _lastSubmitTime = time;

            ExecuteEvents.Execute(target.gameObject, new BaseEventData(EventSystem.current), ExecuteEvents.submitHandler);
        }

        /// <summary>
        /// Moves the cursor onto a control selected elsewhere, such as by the mouse. The fixed
        /// controls are matched first, then each mod row's two buttons. A control matching none of
        /// them is still stored as current, but zone, row and column keep their old values.
        /// </summary>
        private void SyncZoneFromSelectable(Selectable sel)
        {
            _currentSelected = sel;
            if (sel == _modal.BtnPrivacyPolicy)
            {
                _currentZone = 4;
                _currentCol = 0;
                return;
            }

            if (sel == _modal.BtnOk)
            {
                _currentZone = 4;
                _currentCol = 1;
                return;
            }

            if (sel == _modal.ShowStartupToggle)
            {
                _currentZone = 3;
                _currentCol = 0;
                return;
            }

            if (sel == _modal.SendErrorsToggle)
            {
                _currentZone = 3;
                _currentCol = 1;
                return;
            }

            if (sel == _modal.EnableTelemetryToggle)
            {
                _currentZone = 3;
                _currentCol = 2;
                return;
            }

            if (sel == _modal.BtnDossier)
            {
                _currentZone = 2;
                _currentCol = 0;
                return;
            }

            if (sel == _modal.BtnDiscord)
            {
                _currentZone = 2;
                _currentCol = 1;
                return;
            }

            if (sel == _modal.BtnDonate)
            {
                _currentZone = 1;
                _currentCol = 0;
                return;
            }

            for (int i = 0; i < _modal.ModRowButtons.Count; i++)
            {
                var pair = _modal.ModRowButtons[i];
                if (sel == pair.Item1)
                {
                    _currentZone = 0;
                    _currentRow = i;
                    _currentCol = 0;
                    return;
                }

                if (sel == pair.Item2)
                {
                    _currentZone = 0;
                    _currentRow = i;
                    _currentCol = 1;
                    return;
                }
            }
        }

        public static bool IsGamepadActive() => ZInput.IsGamepadActive();

        /// <summary>
        /// Each face-button check ORs the ZInput bindings, the legacy joystick button and the Input
        /// System button, all edge-triggered for this frame. A maps to south, B to east, X to west
        /// and Y to north.
        /// </summary>
        public static bool IsButtonDownA()
        {
            bool legacyInput = ZInput.GetButtonDown("JoyButtonA") || ZInput.GetButtonDown("JoyUse") || Input.GetKeyDown(KeyCode.JoystickButton0);
            bool newInput = Gamepad.current != null && Gamepad.current.buttonSouth.wasPressedThisFrame;
            return legacyInput || newInput;
        }

        public static bool IsButtonDownB()
        {
            bool legacyInput = ZInput.GetButtonDown("JoyButtonB") || ZInput.GetButtonDown("JoyRadialClose") || Input.GetKeyDown(KeyCode.JoystickButton1);
            bool newInput = Gamepad.current != null && Gamepad.current.buttonEast.wasPressedThisFrame;
            return legacyInput || newInput;
        }

        public static bool IsButtonDownX()
        {
            bool legacyInput = ZInput.GetButtonDown("JoyButtonX") || Input.GetKeyDown(KeyCode.JoystickButton2);
            bool newInput = Gamepad.current != null && Gamepad.current.buttonWest.wasPressedThisFrame;
            return legacyInput || newInput;
        }

        public static bool IsButtonDownY()
        {
            bool legacyInput = ZInput.GetButtonDown("JoyButtonY") || ZInput.GetButtonDown("JoyInventory") || Input.GetKeyDown(KeyCode.JoystickButton3);
            bool newInput = Gamepad.current != null && Gamepad.current.buttonNorth.wasPressedThisFrame;
            return legacyInput || newInput;
        }

        /// <summary>
        /// Turns held d-pad, left stick or arrow keys into at most one direction, with auto-repeat.
        /// Priority is d-pad up, down, left, right, then the stick, then arrow keys, which count
        /// only without an active gamepad. A new direction fires at once, then after
        /// InitialRepeatDelay, then every RepeatInterval. Releasing everything resets the timer.
        /// </summary>
        public bool GetDirectionInput(out bool up, out bool down, out bool left, out bool right)
        {
            up = false;
            down = false;
            left = false;
            right = false;

            bool dpUp = ZInput.GetButton("JoyDPadUp");
            bool dpDown = ZInput.GetButton("JoyDPadDown");
            bool dpLeft = ZInput.GetButton("JoyDPadLeft");
            bool dpRight = ZInput.GetButton("JoyDPadRight");

            float stickX = ZInput.GetJoyLeftStickX();
            float stickY = ZInput.GetJoyLeftStickY();

            if (Gamepad.current != null)
            {
                dpUp = dpUp || Gamepad.current.dpad.up.isPressed;
                dpDown = dpDown || Gamepad.current.dpad.down.isPressed;
                dpLeft = dpLeft || Gamepad.current.dpad.left.isPressed;
                dpRight = dpRight || Gamepad.current.dpad.right.isPressed;

                Vector2 leftStick = Gamepad.current.leftStick.ReadValue();
                // The Input System stick replaces the ZInput reading only when it is deflected
                // further. Its Y is negated to match the sign used below, where negative means up.
                if (Mathf.Abs(leftStick.x) > Mathf.Abs(stickX)) stickX = leftStick.x;
                if (Mathf.Abs(leftStick.y) > Mathf.Abs(stickY)) stickY = -leftStick.y;
            }

            int currentDir = 0;
            if (dpUp) currentDir = 1;
            else if (dpDown) currentDir = 2;
            else if (dpLeft) currentDir = 3;
            else if (dpRight) currentDir = 4;
            else
            {
                float absX = Mathf.Abs(stickX);
                float absY = Mathf.Abs(stickY);
                if (absX >= StickDeadzone || absY >= StickDeadzone)
                {
                    // The larger axis wins, with ties going vertical. For example, stick (0.3,
                    // -0.8) gives absY 0.8, which is at least 0.55 and at least 0.3; since -0.8 <
                    // -0.55, the result is up.
                    if (absY >= absX) currentDir = stickY < -StickDeadzone ? 1 : 2;
                    else currentDir = stickX < -StickDeadzone ? 3 : 4;
                }
            }

            if (currentDir == 0 && !IsGamepadActive())
            {
                if (Input.GetKey(KeyCode.UpArrow)) currentDir = 1;
                else if (Input.GetKey(KeyCode.DownArrow)) currentDir = 2;
                else if (Input.GetKey(KeyCode.LeftArrow)) currentDir = 3;
                else if (Input.GetKey(KeyCode.RightArrow)) currentDir = 4;
            }

            if (currentDir == 0)
            {
                _heldDirection = 0;
                _nextRepeatTime = 0f;
                return false;
            }

            float time = Time.unscaledTime;
            bool shouldFire = false;

            // Any change of direction restarts the repeat clock, so switching from up to left
            // fires left at once.
            if (currentDir != _heldDirection)
            {
                _heldDirection = currentDir;
                _nextRepeatTime = time + InitialRepeatDelay;
                shouldFire = true;
            }
            else if (time >= _nextRepeatTime)
            {
                _nextRepeatTime = time + RepeatInterval;
                shouldFire = true;
            }

            if (!shouldFire) return false;

            switch (_heldDirection)
            {
                case 1: up = true; break;
                case 2: down = true; break;
                case 3: left = true; break;
                case 4: right = true; break;
            }

            return true;
        }

        public static float GetRightStickScrollDelta()
        {
            if (Gamepad.current != null)
            {
                Vector2 right = Gamepad.current.rightStick.ReadValue();
                if (Mathf.Abs(right.y) > 0.15f) return right.y;
            }

            if (ZInput.instance != null)
            {
                Vector2 right = ZInput.GetJoyRightStick();
                if (Mathf.Abs(right.y) > 0.15f) return right.y;
            }
            
            return 0f;
        }

        /// <summary>
        /// Builds legend text for a button. A non-empty binding string from ZInput for the
        /// Joy-prefixed id wins. Otherwise it returns a TextMeshPro sprite tag whose asset follows
        /// the current glyph style, or the connected controller type when the style is unknown. For
        /// example, PlayStation style with key B gives &lt;sprite="ps5" name="button_circle"&gt;.
        /// </summary>
        public static string GetGamepadGlyph(string key)
        {
            if (ZInput.instance != null)
            {
                // A key that already starts with Joy is used as is, so both A and JoyA look up
                // JoyA.
                string id = key.StartsWith("Joy") ? key : "Joy" + key;
                try
                {
                    string bound = ZInput.instance.GetBoundKeyString(id, true);
                    if (!string.IsNullOrEmpty(bound))
                        return bound;
                }
                catch (Exception ex)
                {
                    // A failed lookup is only logged at debug level and falls through to the
                    // sprite tag.
                    ModSplashManager.Logger.LogDebug("[SplashGamepadController] GetBoundKeyString error: " + ex.Message);
                }
            }

            string spriteAsset = "xbox";
            var glyphType = ZInput.CurrentGlyph;
            if (glyphType == GamepadGlyphs.PlayStation)
                spriteAsset = "ps5";
            else if (glyphType == GamepadGlyphs.Switch)
                spriteAsset = "switch2";
            else if (glyphType == GamepadGlyphs.Unknown)
            {
                switch (ZInput.ConnectedGamepadType)
                {
                    case GamepadType.PS4:
                    case GamepadType.PS5:
                        spriteAsset = "ps5";
                        break;
                    case GamepadType.SwitchPro:
                    case GamepadType.SwitchJoyConPair:
                    case GamepadType.SwitchJoyConLeft:
                        spriteAsset = "switch2";
                        break;
                    default:
                        spriteAsset = "xbox";
                        break;
                }
            }
            else
                spriteAsset = "xbox";

            string spriteName;
            // Face-button names depend on the asset. The Switch asset uses its own d-pad sprite
            // name, and unknown keys are used directly as the sprite name.
            switch (key)
            {
                case "ButtonA":
                case "A":
                    spriteName = spriteAsset == "ps5" ? "button_cross" : "button_a";
                    break;
                case "ButtonB":
                case "B":
                    spriteName = spriteAsset == "ps5" ? "button_circle" : "button_b";
                    break;
                case "ButtonX":
                case "X":
                    spriteName = spriteAsset == "ps5" ? "button_square" : "button_x";
                    break;
                case "ButtonY":
                case "Y":
                    spriteName = spriteAsset == "ps5" ? "button_triangle" : "button_y";
                    break;
                case "DPad":
                    spriteName = spriteAsset == "switch2" ? "dpad_blank" : "dpad";
                    break;
                case "RStick":
                    spriteName = "rstick";
                    break;
                case "LStick":
                    spriteName = "lstick";
                    break;
                default:
                    spriteName = key;
                    break;
            }

            return $"<sprite=\"{spriteAsset}\" name=\"{spriteName}\">";
        }

        /// <summary>
        /// Creates the hidden reticle under the parent. It is anchored at the parent's pivot, so
        /// its anchoredPosition uses the same origin as InverseTransformPoint, which
        /// AttachFocusReticle relies on. Its size starts at zero and is set on each attach.
        /// </summary>
        public static GameObject CreateFocusReticle(Transform parent)
        {
            var go = new GameObject("FocusReticle", typeof(RectTransform));
            go.transform.SetParent(parent, false);
            var rt = go.GetComponent<RectTransform>();
            var parentRt = parent as RectTransform;
            Vector2 parentPivot = parentRt != null ? parentRt.pivot : new Vector2(0.5f, 0.5f);
            rt.anchorMin = parentPivot;
            rt.anchorMax = parentPivot;
            rt.pivot = new Vector2(0.5f, 0.5f);
            rt.sizeDelta = Vector2.zero;

            Color color = ModSplashManager.ColorIceBlueBright;
            float thickness = 2f;

            // Each border stretches along one edge and is inset 2 units by its offsets, so the
            // frame draws inside the reticle rect.
            CreateReticleBorder(go.transform, "Top", new Vector2(0, 1), new Vector2(1, 1), new Vector2(0, -thickness), Vector2.zero, color);
            CreateReticleBorder(go.transform, "Bottom", new Vector2(0, 0), new Vector2(1, 0), Vector2.zero, new Vector2(0, thickness), color);
            CreateReticleBorder(go.transform, "Left", new Vector2(0, 0), new Vector2(0, 1), Vector2.zero, new Vector2(thickness, 0), color);
            CreateReticleBorder(go.transform, "Right", new Vector2(1, 0), new Vector2(1, 1), new Vector2(-thickness, 0), Vector2.zero, color);

            go.SetActive(false);
            return go;
        }

        /// <summary>
        /// Builds one edge image with raycasts disabled, so the reticle never blocks clicks on the
        /// control beneath it.
        /// </summary>
        private static void CreateReticleBorder(Transform parent, string name, Vector2 anchorMin, Vector2 anchorMax, Vector2 offsetMin, Vector2 offsetMax, Color color)
        {
            var go = new GameObject(name, typeof(RectTransform), typeof(Image));
            go.transform.SetParent(parent, false);
            var rt = go.GetComponent<RectTransform>();
            rt.anchorMin = anchorMin;
            rt.anchorMax = anchorMax;
            rt.offsetMin = offsetMin;
            rt.offsetMax = offsetMax;

            var img = go.GetComponent<Image>();
            img.color = color;
            img.raycastTarget = false;
        }

        /// <summary>
        /// Fits the reticle around a control in the reticle parent's space. It hides the reticle
        /// when the control is inactive, has no RectTransform, or is scrolled out of view. Inside a
        /// ScrollRect, a control showing no more than 2 units at the viewport's top or bottom, or
        /// lying fully outside it horizontally, hides the reticle. A partly visible control gets a
        /// frame clipped vertically to the viewport.
        /// </summary>
        public static void AttachFocusReticle(GameObject reticle, Selectable selectable)
        {
            if (reticle == null) return;
            if (selectable == null || !selectable.gameObject.activeInHierarchy)
            {
                reticle.SetActive(false);
                return;
            }

            var targetRt = selectable.transform as RectTransform;
            var reticleRt = reticle.GetComponent<RectTransform>();
            if (targetRt == null || reticleRt == null)
            {
                reticle.SetActive(false);
                return;
            }

            var envelopeRt = reticle.transform.parent as RectTransform;
            if (envelopeRt == null)
            {
                reticle.SetActive(false);
                return;
            }

            Vector3[] corners = new Vector3[4];
            // World corners come as bottom-left, top-left, top-right, bottom-right, so indices 0
            // and 2 give the minimum and maximum.
            targetRt.GetWorldCorners(corners);

            float worldMinX = corners[0].x;
            float worldMaxX = corners[2].x;
            float worldMinY = corners[0].y;
            float worldMaxY = corners[2].y;

            var scrollRect = selectable.GetComponentInParent<ScrollRect>();
            if (scrollRect != null)
            {
                RectTransform viewport = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)scrollRect.transform;
                Vector3[] viewCorners = new Vector3[4];
                viewport.GetWorldCorners(viewCorners);

                if (worldMaxY <= viewCorners[0].y + 2f || worldMinY >= viewCorners[2].y - 2f || worldMaxX <= viewCorners[0].x || worldMinX >= viewCorners[2].x)
                {
                    reticle.SetActive(false);
                    return;
                }

                worldMinY = Mathf.Max(worldMinY, viewCorners[0].y);
                worldMaxY = Mathf.Min(worldMaxY, viewCorners[2].y);
            }

            var cor0 = new Vector3(worldMinX, worldMinY, corners[0].z);
            var cor1 = new Vector3(worldMaxX, worldMaxY, corners[2].z);

            Vector3 localMin = envelopeRt.InverseTransformPoint(cor0);
            Vector3 localMax = envelopeRt.InverseTransformPoint(cor1);

            // Also hides the reticle when the clipped box lies wholly above or below the envelope.
            if (localMax.y <= envelopeRt.rect.yMin || localMin.y >= envelopeRt.rect.yMax)
            {
                reticle.SetActive(false);
                return;
            }

            reticleRt.anchorMin = envelopeRt.pivot;
            reticleRt.anchorMax = envelopeRt.pivot;
            reticleRt.pivot = new Vector2(0.5f, 0.5f);

            Vector2 center = (localMin + localMax) * 0.5f;
            // Adds 4 units so the inset 2-unit border sits just outside the control on every side;
            // a 100×30 button gets a 104×34 frame.
            float width = Mathf.Abs(localMax.x - localMin.x) + 4f;
            float height = Mathf.Abs(localMax.y - localMin.y) + 4f;
            reticleRt.anchoredPosition = center;
            reticleRt.sizeDelta = new Vector2(width, height);

            // Moving it to the last sibling draws the reticle above every other child of the
            // envelope.
            reticle.transform.SetAsLastSibling();
            reticle.SetActive(true);
        }

        /// <summary>
        /// Scrolls the list vertically just enough to bring the target into the viewport plus a
        /// 16-unit margin, and does nothing when the content fits. For example, content 1000 high
        /// in a 400 viewport leaves 600 to scroll. A target whose bottom is 30 below the viewport
        /// needs 46 units, a shift of 46/600 ≈ 0.077 toward the bottom.
        /// </summary>
        public static void EnsureVisible(ScrollRect scrollRect, RectTransform target)
        {
            if (scrollRect == null || target == null || scrollRect.content == null) return;

            RectTransform viewport = scrollRect.viewport != null ? scrollRect.viewport : (RectTransform)scrollRect.transform;
            Vector3[] corners = new Vector3[4];
            target.GetWorldCorners(corners);

            // Corners 0 and 1 are bottom-left and top-left, giving the target's bottom and top in
            // viewport space.
            Vector3 localMin = viewport.InverseTransformPoint(corners[0]);
            Vector3 localMax = viewport.InverseTransformPoint(corners[1]);

            float viewportLocalMinY = viewport.rect.yMin;
            float viewportLocalMaxY = viewport.rect.yMax;

            float contentHeight = scrollRect.content.rect.height;
            float viewHeight = viewport.rect.height;

            if (contentHeight <= viewHeight) return;

            float scrollableHeight = contentHeight - viewHeight;
            if (scrollableHeight <= 0.01f) return;

            // The below-viewport case is checked first, so a target taller than the viewport is
            // aligned by its bottom edge.
            if (localMin.y < viewportLocalMinY)
            {
                float deltaY = viewportLocalMinY - localMin.y + 16f;
                float shift = deltaY / scrollableHeight;
                scrollRect.verticalNormalizedPosition -= shift;
                scrollRect.verticalNormalizedPosition = Mathf.Clamp01(scrollRect.verticalNormalizedPosition);
                return;
            }

            if (localMax.y > viewportLocalMaxY)
            {
                float deltaY = localMax.y - viewportLocalMaxY + 16f;
                float shift = deltaY / scrollableHeight;
                scrollRect.verticalNormalizedPosition += shift;
                scrollRect.verticalNormalizedPosition = Mathf.Clamp01(scrollRect.verticalNormalizedPosition);
            }
        }

        /// <summary>
        /// Builds the legend as one unwrapped line spanning the envelope's width, 22 units tall,
        /// with its top 6 units below the envelope's bottom edge. It starts hidden; OnModalOpened
        /// and gamepad-mode changes show it.
        /// </summary>
        private void CreateGamepadLegend(Transform parent)
        {
            var go = new GameObject("GamepadLegend", typeof(RectTransform));
            go.transform.SetParent(parent, false);
            var rt = go.GetComponent<RectTransform>();
            rt.anchorMin = new Vector2(0f, 0f);
            rt.anchorMax = new Vector2(1f, 0f);
            rt.pivot = new Vector2(0.5f, 1f);
            rt.anchoredPosition = new Vector2(0f, -6f);
            rt.sizeDelta = new Vector2(0f, 22f);

            var txt = go.AddComponent<TextMeshProUGUI>();
            try
            {
                TMP_FontAsset font = ModSplashManager.GetTMPFont();
                // Font lookup failures are logged, and the label keeps its default font.
                if (font != null && font)
                {
                    txt.font = font;
                    if (font.material != null && font.material)
                        txt.fontSharedMaterial = font.material;
                }
            }
            catch (Exception ex)
            {
                ModSplashManager.Logger.LogDebug("[SplashGamepadController] Font resolution warning: " + ex.Message);
            }

            txt.fontSize = 11f;
            txt.color = ModSplashManager.ColorTextMuted;
            txt.alignment = TextAlignmentOptions.Center;
            txt.richText = true;
            txt.raycastTarget = false;
            txt.textWrappingMode = TextWrappingModes.NoWrap;
            txt.overflowMode = TextOverflowModes.Overflow;

            _legendGo = go;
            _legendText = txt;

            UpdateLegend(false);
            go.SetActive(false);
        }

        /// <summary>
        /// Rewrites the legend for the current screen: the overlay shows back and scroll hints, and
        /// the main view adds select and navigate. Glyphs are resolved on every call, so a
        /// controller change shows up the next time the legend is refreshed.
        /// </summary>
        public void UpdateLegend(bool isPrivacyOverlay)
        {
            if (_legendText == null) return;

            string glyphA = GetGamepadGlyph("A");
            string glyphB = GetGamepadGlyph("B");
            string glyphDpad = GetGamepadGlyph("DPad");
            string glyphRStick = GetGamepadGlyph("RStick");

            if (isPrivacyOverlay)
                _legendText.text = $"<color=#64f0fc>{glyphB}</color> <color=#c8d6e5>Back to Mods</color>      <color=#64f0fc>{glyphRStick}</color> <color=#c8d6e5>Scroll Policy</color>";
            else
                _legendText.text = $"<color=#64f0fc>{glyphA}</color> <color=#c8d6e5>Select / Toggle</color>      <color=#64f0fc>{glyphB}</color> <color=#c8d6e5>Close</color>      <color=#64f0fc>{glyphDpad}</color> <color=#c8d6e5>Navigate</color>      <color=#64f0fc>{glyphRStick}</color> <color=#c8d6e5>Scroll</color>";
        }
    }
}
