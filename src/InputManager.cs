/*
 * Turns the Input System's Player action map into static state that other scripts read. Move
 * writes PlayerMoveX/Y. Interact and Pause raise static Actions and set one-frame pressed flags.
 * Interact press and release also play the down and up click sounds through SoundManger. Handlers
 * are attached in OnEnable and detached in OnDisable, and LateUpdate clears the pressed flags
 * after Update code has had its chance to see them.
 */
using System;
using UnityEngine;
using UnityEngine.InputSystem;

public class InputManager : MonoBehaviour
{
    public static InputManager Instance;

    public InputActionAsset Asset;

    public static float PlayerMoveX { get; private set; }
    public static float PlayerMoveY { get; private set; }

    public static bool MousePressedThisFrame { get; private set; }
    public static bool PausePressedThisFrame { get; private set; }
    
    public static bool GamePaused { get; set; }
    
    public static Action Mousepressed;
    public static Action MouseCanceled;
    public static Action PausePressed;
    
    public void OnEnable()
    {
        Instance = this;
        
        // Action map and action names must match the asset exactly; lookups are repeated for each
        // subscription.
        Asset.FindActionMap("Player").FindAction("Move").performed += MovePerformed;
        // Release reuses MovePerformed: a canceled action reads its default value, so both axes
        // return to zero.
        Asset.FindActionMap("Player").FindAction("Move").canceled += MovePerformed;
        
        Asset.FindActionMap("Player").FindAction("Interact").performed += MousePerformed;
        Asset.FindActionMap("Player").FindAction("Interact").canceled += Mousecanceled;
        
        Asset.FindActionMap("Player").FindAction("Pause").performed += PausePerformed;
    }
    /// <summary>
    /// Detaches the same method groups, so a disabled manager stops writing the statics and playing
    /// sounds.
    /// </summary>
    public void OnDisable()
    {
        Asset.FindActionMap("Player").FindAction("Move").performed -= MovePerformed;
        Asset.FindActionMap("Player").FindAction("Move").canceled -= MovePerformed;
        
        Asset.FindActionMap("Player").FindAction("Interact").performed -= MousePerformed;
        Asset.FindActionMap("Player").FindAction("Interact").canceled -= Mousecanceled;
        
        Asset.FindActionMap("Player").FindAction("Pause").performed -= PausePerformed;
    }

    public void Update()
    {
    }

    /// <summary>
    /// Pressed flags last until this point of the frame, so a reader polling them in the next frame
    /// sees false.
    /// </summary>
    public void LateUpdate()
    {
        if (MousePressedThisFrame)
        {
            MousePressedThisFrame = false;
        }

        if (PausePressedThisFrame)
        {
            PausePressedThisFrame = false;
        }
    }

    private void MovePerformed(InputAction.CallbackContext e)
    {
        var value = e.action.ReadValue<Vector2>();
        PlayerMoveX = value.x;
        PlayerMoveY = value.y;
    }

    private void MousePerformed(InputAction.CallbackContext e)
    {
        Mousepressed?.Invoke();
        MousePressedThisFrame = true;
        // Plays on every press, paused or not.
        SoundManger.Instance.click.PlayOneShot(SoundManger.Instance.Down);
    }
    private void PausePerformed(InputAction.CallbackContext e)
    {
        PausePressed?.Invoke();
        PausePressedThisFrame = true;
    }
    
    private void Mousecanceled(InputAction.CallbackContext e)
    {
        SoundManger.Instance.click.PlayOneShot(SoundManger.Instance.Up);
        MouseCanceled?.Invoke();
    }
}
