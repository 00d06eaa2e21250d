using BepInEx;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Extensions;
using Jotunn.Logging;
using Jotunn.Managers;
using Jotunn.Utils;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Belriro.Common.Managers.Splash
{
    internal class CyberButton : MonoBehaviour,
        IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler,
        IPointerDownHandler, IPointerUpHandler,
        ISelectHandler, IDeselectHandler, ISubmitHandler
    {
        public Image BorderImage;
        public Image FillImage;
        public Color NormalBorder;
        public Color NormalFill;
        public Color HoverBorder;
        public Color HoverFill;
        public Color PressedBorder;
        public Color PressedFill;
        public Action OnClick;
        private bool _isHovered = false;
        private bool _isPressed = false;
        private bool _isSelected = false;

        public void OnSelect(BaseEventData eventData) { _isSelected = true; UpdateVisuals(); }
        public void OnDeselect(BaseEventData eventData) { _isSelected = false; UpdateVisuals(); }
        private int _lastSubmitFrame = -1;
        public void OnSubmit(BaseEventData eventData)
        {
            if (Time.frameCount == _lastSubmitFrame) return;
            _lastSubmitFrame = Time.frameCount;
            try { OnClick?.Invoke(); } catch (Exception ex) { ModSplashManager.Logger.LogWarning($"[CyberButton] Error executing submit: {ex.Message}"); }
        }
        public void OnPointerEnter(PointerEventData eventData) { _isHovered = true; UpdateVisuals(); }
        public void OnPointerExit(PointerEventData eventData) { _isHovered = false; _isPressed = false; UpdateVisuals(); }
        public void OnPointerDown(PointerEventData eventData) { _isPressed = true; UpdateVisuals(); }
        public void OnPointerUp(PointerEventData eventData) { _isPressed = false; UpdateVisuals(); }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left) return;
            try { OnClick?.Invoke(); } catch (Exception ex) { ModSplashManager.Logger.LogWarning($"[CyberButton] Error executing click: {ex.Message}"); }
        }
        private void UpdateVisuals()
        {
            if (BorderImage == null || FillImage == null) return;
            if (_isPressed) { BorderImage.color = PressedBorder; FillImage.color = PressedFill; return; }
            if (_isHovered || _isSelected) { BorderImage.color = HoverBorder; FillImage.color = HoverFill; return; }
            BorderImage.color = NormalBorder;
            FillImage.color = NormalFill;
        }
    }

    internal class CyberTooltipTrigger :
         MonoBehaviour,
         IPointerEnterHandler, IPointerExitHandler
    {
        public string TooltipText = string.Empty;
        private GameObject? _tooltipInstance = null;

        public void OnPointerEnter(PointerEventData eventData)
        {
            try { ShowTooltip(); }
            catch (Exception ex) { ModSplashManager.Logger.LogDebug($"[CyberTooltipTrigger] PointerEnter exception: {ex.Message}"); }
        }
        public void OnPointerExit(PointerEventData eventData)
        {
            try { HideTooltip(); }
            catch (Exception ex) { ModSplashManager.Logger.LogDebug($"[CyberTooltipTrigger] PointerExit exception: {ex.Message}"); }
        }
        private void OnDisable()
        {
            try { HideTooltip(); }
            catch { }
        }
        private void OnDestroy()
        {
            try { HideTooltip(); }
            catch { }
        }

        internal void ShowTooltip()
        {
            if (_tooltipInstance != null || string.IsNullOrEmpty(TooltipText)) return;
            if (this == null || !gameObject || transform == null) return;
            try
            {
                _tooltipInstance = new GameObject("CyberTooltip", typeof(RectTransform), typeof(Image), typeof(CanvasGroup));
                _tooltipInstance.transform.SetParent(transform, false);
                CanvasGroup? tooltipGroup = _tooltipInstance.GetComponent<CanvasGroup>();
                if (tooltipGroup != null)
                {
                    tooltipGroup.blocksRaycasts = false;
                    tooltipGroup.interactable = false;
                }
                RectTransform? tooltipRect = _tooltipInstance.GetComponent<RectTransform>();
                if (tooltipRect != null)
                {
                    tooltipRect.anchorMin = new Vector2(0, 1);
                    tooltipRect.anchorMax = new Vector2(0, 1);
                    tooltipRect.pivot = new Vector2(0f, 0f);
                    tooltipRect.anchoredPosition = new Vector2(0f, 6f);
                }
                Image? tooltipBg = _tooltipInstance.GetComponent<Image>();
                if (tooltipBg != null)
                {
                    tooltipBg.color = ModSplashManager.ColorIceBlue;
                    tooltipBg.raycastTarget = false;
                }
                GameObject fillObj = new GameObject("Fill", typeof(RectTransform), typeof(Image));
                fillObj.transform.SetParent(_tooltipInstance.transform, false);
                RectTransform? fillRect = fillObj.GetComponent<RectTransform>();
                if (fillRect != null)
                {
                    fillRect.anchorMin = Vector2.zero;
                    fillRect.anchorMax = Vector2.one;
                    fillRect.offsetMin = new Vector2(1f, 1f);
                    fillRect.offsetMax = new Vector2(-1f, -1f);
                }
                Image? fillImg = fillObj.GetComponent<Image>();
                if (fillImg != null)
                {
                    fillImg.color = ModSplashManager.ColorVoidBlack;
                    fillImg.raycastTarget = false;
                }
                GameObject textObj = new GameObject("Text", typeof(RectTransform));
                textObj.SetActive(false);
                textObj.transform.SetParent(fillObj.transform, false);
                RectTransform? textRect = textObj.GetComponent<RectTransform>();
                if (textRect != null)
                {
                    textRect.anchorMin = Vector2.zero;
                    textRect.anchorMax = Vector2.one;
                    textRect.offsetMin = new Vector2(10f, 8f);
                    textRect.offsetMax = new Vector2(-10f, -8f);
                }
                TextMeshProUGUI? tooltipTxt = textObj.AddComponent<TextMeshProUGUI>();

                // Set exact TMP font directly
                try
                {
                    var tmpFont = ModSplashManager.GetTMPFont();
                    if (tmpFont != null && tmpFont)
                    {
                        tooltipTxt.font = tmpFont;
                        if (tmpFont.material != null && tmpFont.material)
                            tooltipTxt.fontSharedMaterial = tmpFont.material;
                    }
                }
                catch { }

                tooltipTxt.text = $"<color=#64f0fc><b>[ ! ] DATA DISCLOSURE:</b></color>\n<color=#c8dbee>{TooltipText}</color>";
                tooltipTxt.fontSize = 10f;
                tooltipTxt.lineSpacing = 2f;
                tooltipTxt.color = ModSplashManager.ColorIceBlueBright;
                tooltipTxt.alignment = TextAlignmentOptions.TopLeft;
                tooltipTxt.textWrappingMode = TextWrappingModes.Normal;
                tooltipTxt.overflowMode = TextOverflowModes.Overflow;
                tooltipTxt.raycastTarget = false;
                textObj.SetActive(true);
                try { tooltipTxt.ForceMeshUpdate(); } catch { }
                float preferredWidth = 280f;
                float preferredHeight = 48f;
                try
                {
                    Vector2 pref = tooltipTxt.GetPreferredValues(300, 1000);
                    preferredWidth = Mathf.Min(320f, pref.x + 24f);
                    preferredHeight = pref.y + 18f;
                }
                catch { }
                if (tooltipRect != null) tooltipRect.sizeDelta = new Vector2(Mathf.Max(preferredWidth, 240f), Mathf.Max(preferredHeight, 28f));
            }
            catch (Exception ex)
            {
                ModSplashManager.Logger.LogWarning($"[CyberTooltipTrigger] Error showing tooltip: {ex.Message}");
                HideTooltip();
            }
        }

        internal void HideTooltip()
        {
            try
            {
                if (_tooltipInstance != null)
                {
                    UnityEngine.Object.Destroy(_tooltipInstance);
                    _tooltipInstance = null;
                }
            }
            catch { }
        }
    }
}
