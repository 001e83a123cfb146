/*
 * Countdown base class: whichever callback matches Trigger calls StartCounter, Update counts
 * RemainingTime down and calls the virtual Execute once it reaches zero, and subclasses override
 * Execute with their action.
 */
using UnityEngine;

/// <summary>
/// Base timer component that calls Execute after a delay once its trigger fires.
/// </summary>

[System.Serializable]
public class DelayedAction : MonoBehaviour {
	public enum ActivationTrigger {
		OnClick, OnEnable, OnStart, OnHover, OnExitHover, OnPress, OnActivate, OnDoubleClick, OnSelect
	}

	public ActivationTrigger Trigger;
	///Delay before the action is triggered
	public float Delay;
	
	///Delay counter
	private float RemainingTime;
	/// <summary>
	/// When true, the countdown uses NGUI RealTime, so it keeps running while Time.timeScale is 0.
	/// </summary>
	public bool IgnoreTimeScale = true;
	
	protected void OnEnable(){
		if(enabled && Trigger == ActivationTrigger.OnEnable){
			StartCounter();
		}
	}
	
	private void OnClick(){
		if(enabled && Trigger == ActivationTrigger.OnClick){
			StartCounter();
		}
	}
	
	private void Start(){
		if(enabled && Trigger == ActivationTrigger.OnStart){
			StartCounter();
		}
	}
	
	private void OnHover(bool isOver){
		if(enabled && isOver && Trigger == ActivationTrigger.OnHover){
			StartCounter();
		}
		if(enabled && !isOver && Trigger == ActivationTrigger.OnExitHover){
			StartCounter();
		}
	}
	
	private void OnPress(){
		if(enabled && Trigger == ActivationTrigger.OnPress){
			StartCounter();
		}
	}
	
	private void OnActivate(){
		if(enabled && Trigger == ActivationTrigger.OnActivate){
			StartCounter();
		}
	}
	
	private void OnDoubleClick(){
		if(enabled && Trigger == ActivationTrigger.OnDoubleClick){
			StartCounter();
		}
	}
	
	private void OnSelect(){
		if(enabled && Trigger == ActivationTrigger.OnSelect){
			StartCounter();
		}
	}
	
	/// <summary>
	/// This also arms the countdown, so a positive time starts counting without any trigger.
	/// </summary>
	public void SetDelay(float time){
		Delay = time;
		RemainingTime = time;
	}
	
	public void StartCounter(){
		if (!Application.isPlaying) return;
		// A zero or negative Delay runs Execute at once; otherwise a repeated trigger restarts the
		// full delay.
		if(Delay <= 0){
			Execute();
		}
		else{
			RemainingTime = Delay;
		}
	}
	
	public virtual void Update(){
		if (!Application.isPlaying) return;
		if(Delay>0 && RemainingTime>0){
			float delta = (IgnoreTimeScale)?RealTime.deltaTime:Time.deltaTime;
			RemainingTime -= delta;
			// RemainingTime stays at or below zero afterwards, so Execute fires once per start.
			if(RemainingTime <= 0){
				Execute();
			}
		}
	}
	
	public virtual void Execute(){
	}
}
