/*
 * Defines a clickable FMC key. It gets a BoxCollider on Awake. Each frame, after the base update,
 * it fires its click when its bound key is pressed, unless the locked flag is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class FMCButton : FMCUIButton, IFMCFunctional, IFMCButton {

 
	[SerializeField] private KeyCode keybind;
    protected bool locked = false;
	protected float lockIntervalSeconds = 3;
	protected float lastLockTime = 999;

	protected override void Awake()
	{
		gameObject.AddComponent<BoxCollider>();
	}

    // Update is called once per frame
    protected override void Update ()
    {
	    base.Update();
		this.PerformClickOnKeyboardInput();
	}

	public override void PerformClick()
	{
		base.PerformClick();
	}
	
	/// <summary>
	/// Clears the lock once more than lockIntervalSeconds have passed since lastLockTime.
	/// </summary>
	protected virtual void UpdateLockState()
	{
		
		if (Time.time > this.lastLockTime + this.lockIntervalSeconds && this.locked)
		{
			this.locked = false;
		}
	}
	
	protected virtual void PerformClickOnKeyboardInput()
	{
		if (this.locked)
		{
			Debug.LogError("Keyboard input called a locked FMC button. aborting.");
			return;
		}
		if (Input.GetKeyDown(this.keybind))
		{
			this.PerformClick();
		}
	}
}
