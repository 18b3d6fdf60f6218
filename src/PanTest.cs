/*
 * Turns a pan on this object into time-limited physics pushes toward the touch point. Starting a
 * pan switches the root's StairDismount to ragdoll and starts a timer. Each pan update pushes the
 * Rigidbody toward the gesture's world center. Update cancels the pan once the timer passes half a
 * second.
 */
using System;
using TouchScript.Gestures;
using TouchScript.Gestures.Simple;
using UnityEngine;

public class PanTest : MonoBehaviour
{
    private float panTime;
    private bool isPanStarted;
    private Vector3 prev = Vector3.zero;

    #region Private functions

    private void Start()
    {
    }

    private void OnEnable()
    {
        // Subscribe to gesture events
        GetComponent<PanGesture>().Panned += PanStateHandler;
        GetComponent<PanGesture>().PanStarted += PanBeginStateHandler;
        GetComponent<PanGesture>().PanCompleted += PanCompletedStateHandler;
        GetComponent<TapGesture>().Tapped += TapHandler;
    }

    private void OnDisable()
    {
        // Unsubscribe from gesture events
        GetComponent<PanGesture>().Panned -= PanStateHandler;
        GetComponent<PanGesture>().PanStarted -= PanBeginStateHandler;
        GetComponent<PanGesture>().PanCompleted -= PanCompletedStateHandler;
        GetComponent<TapGesture>().Tapped -= TapHandler;
    }

    private void Update()
    {
        if (isPanStarted)
        {
            panTime += Time.deltaTime;
        }

        prev = transform.position;

        // The timer only grows while a pan is active. Cancelling at 0.5 seconds caps how long one
        // drag can keep pushing, and resetting both fields lets the next pan start fresh.
        if (panTime > 0.5)
        {
            GetComponent<PanGesture>().Cancel();
            panTime = 0;
            isPanStarted = false;
        }
    }

    private void TapHandler(object sender, EventArgs e)
    {
    }

    private void PanStateHandler(object sender, EventArgs e)
    {
        // The offset is normalized, so every pan event pushes with the same 300 magnitude however
        // far the touch is.
        GetComponent<Rigidbody>().AddForce(
            (gameObject.GetComponent<PanGesture>().WorldTransformCenter - gameObject.transform.position).normalized*300);
    }
    
    private void PanBeginStateHandler(object sender, EventArgs e)
    {
        transform.root.GetComponent<StairDismount>().ToRagdoll();
        isPanStarted = true;
    }

    private void PanCompletedStateHandler(object sender, EventArgs e)
    {
        Debug.Log(gameObject.GetComponent<PanGesture>().WorldTransformCenter);
    }

    #endregion

}
