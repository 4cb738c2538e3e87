/*
 * Spawns one stage's UFO from eleven serialized prefabs and passes commands to its UfoController,
 * turning that controller's end-of-clip event into this class's own myEvent. SetUfo must come
 * first, because the other methods use the controller it stores. Appear and Destruction each add a
 * one-time listener that removes itself when the clip ends and then invokes myEvent; for
 * Destruction, the listener also hides the UFO.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using UnityEngine.AddressableAssets;
using UnityEngine.Events;
using Random = System.Random;

using UnityEngine;
using DG.Tweening;

public class UfoManager : MonoBehaviour
{
    public UnityEvent myEvent = new UnityEvent();

    [SerializeField]
    private GameObject ufo1;
    [SerializeField]
    private GameObject ufo2;
    [SerializeField]
    private GameObject ufo3;
    [SerializeField]
    private GameObject ufo4;
    [SerializeField]
    private GameObject ufo5;
    [SerializeField]
    private GameObject ufo6;
    [SerializeField]
    private GameObject ufo7;
    [SerializeField]
    private GameObject ufo8;
    [SerializeField]
    private GameObject ufo9;
    [SerializeField]
    private GameObject ufo10;
    [SerializeField]
    private GameObject ufo11;

    private List<GameObject> ufoPrefabList;
    private GameObject ufo;
    private UfoController ufoController;

    void Awake()
    {
	    ufoPrefabList = new List<GameObject>{ufo1, ufo2, ufo3, ufo4, ufo5, ufo6, ufo7, ufo8, ufo9, ufo10, ufo11};
    }
    
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetUfo(int stageNum)
    {
	    CustomDebug.log("[UfoManager]SetUfo / stageNum = " + stageNum);
	    
	    // stageNum starts at 1: stage 1 uses ufo1 and stage 11 uses ufo11, and any value outside 1
	    // to 11 throws.
	    GameObject ufoPrefab = ufoPrefabList[stageNum - 1];
	    ufo = Instantiate(ufoPrefab);
	    ufoController = ufo.GetComponent<UfoController>();
    }

    public void Appear()
    {
	    // The listener is added before the clip starts so its end is caught, and OnAppear removes
	    // it so a later clip end does not fire myEvent again.
	    ufoController.myEvent.AddListener(OnAppear);
	    ufoController.AppearUfo();
    }

    private void OnAppear()
    {
	    ufoController.myEvent.RemoveListener(OnAppear);
	    myEvent.Invoke();
    }

    public void Damage()
    {
	    ufoController.Damage();
    }

    public void Destruction()
    {
	    ufoController.myEvent.AddListener(Hide);
	    ufoController.DestructionUfo();
    }

    private void Hide()
    {
	    ufoController.myEvent.RemoveListener(Hide);
	    ufoController.SetActiveUfo(false);
	    myEvent.Invoke();
    }

    public void Idle()
    {
	    // The UFO is made active first, because Hide leaves it inactive after Destruction.
	    ufoController.SetActiveUfo(true);
	    ufoController.Idle();
    }
}
