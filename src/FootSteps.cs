/*
 * Loads the footstep clip into this object's AudioSource at Start, and restarts that source each
 * time FootStep is called.
 */
using UnityEngine;

public class FootSteps : MonoBehaviour
{
    public AudioClip audioFootStep;
    AudioSource ASFootStep;

    void Start()
    {
        ASFootStep = GetComponent<AudioSource>();
        ASFootStep.clip = audioFootStep;
    }

    void FootStep()
    {
        ASFootStep.Play(); 
    }
}
