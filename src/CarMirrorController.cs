/*
 * Swaps a car mirror between a reflective and a muted material, depending on whether
 * InputController reports the player checking that side. While the mirror is hidden, Update polls
 * once per frame. Once it is shown, the Show coroutine takes over: it toggles the mirror camera
 * and sleeps between toggles until the check ends, then _Hide restores the muted material and
 * turns the camera off. isShown stops Update from starting a second coroutine while one runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CarMirrorController : MonoBehaviour
{
    private enum Type
    {
        LEFT_SIDE,
        RIGHT_SIDE,
        REAR_VIEW
    }

    [SerializeField] private bool debug;
    [SerializeField] private GameController gameController;
    [SerializeField] private float maxFPS;
    [SerializeField] private GameObject mirrorCamera;
    [SerializeField] private Material mutedMaterial;
    [SerializeField] private Material reflectionMaterial;
    /// <summary>
    /// When set, Show never toggles the camera, so it keeps whatever active state it already had.
    /// </summary>
    [SerializeField] private bool secondMirror;
    [SerializeField] private Type type;
    protected const int MATERIAL_IDX = 0;
    protected bool isShown = false;
    protected Renderer renderer;

    private void Start()
    {
        _Assert();
        // _Show uses this renderer, so it must be assigned before the first Update.
        renderer = GetComponent<Renderer>();
    }

    void Update()
    {
        if (isShown == false && _MustBeShown())
        {
            _Show();
        }
    }

    private void _Assert()
    {
    }

    private void _Hide()
    {
        isShown = false;
        Utils.ReplaceMaterial(renderer, MATERIAL_IDX, mutedMaterial);
        mirrorCamera.SetActive(false);
    }

    private bool _MustBeShown()
    {
        bool must = false;
        switch (type)
        {
            case Type.LEFT_SIDE:
                must = InputController.MustCheckLeftMirror() || InputController.MustCheckLeftWindow();
                break;
            case Type.REAR_VIEW:
                // REAR_VIEW and RIGHT_SIDE react to the same three checks.
                must = InputController.MustCheckInsideMirror() || InputController.MustCheckRightMirror() || InputController.MustCheckRightWindow();
                break;
            case Type.RIGHT_SIDE:
                must = InputController.MustCheckInsideMirror() || InputController.MustCheckRightMirror() || InputController.MustCheckRightWindow();
                break;
        }
        return must;
    }

    private void _Show()
    {
        isShown = true;
        Utils.ReplaceMaterial(renderer, MATERIAL_IDX, reflectionMaterial);
        StartCoroutine(Show());
    }

    private IEnumerator Show()
    {
        // The camera-off wait is 1/maxFPS seconds. The camera-on wait below is 1/RenderingSpeed
        // seconds. For example, with maxFPS 30 and RenderingSpeed 60 the camera is on for 1/60 s
        // and off for 1/30 s.
        float sleepPeriod = 1 / maxFPS;
        // The condition is rechecked only after each wait, so hiding can lag by up to one sleep
        // period.
        while (_MustBeShown())
        {
            if (!secondMirror)
            {
                mirrorCamera.SetActive(!mirrorCamera.activeSelf);
                sleepPeriod = (mirrorCamera.activeSelf) ? 1 / gameController.RenderingSpeed : 1 / maxFPS;
            }
            yield return new WaitForSeconds(sleepPeriod);
        }
        // _Hide clears isShown, which lets Update show the mirror again later.
        _Hide();
    }
}
