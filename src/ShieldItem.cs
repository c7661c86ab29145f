/*
 * Shield power-up that stays invisible while the target plays the shield start clip and appears
 * when finishStartShield runs. Both light-change messages flip waitingLight, so between the start
 * and the finish of a change, Update replays the shield clip whenever the target has no special
 * animation playing.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(tk2dAnimatedSprite))]
public class ShieldItem : ItemBase {

    public string shieldAnimation;

    protected bool waitingLight;
	protected PlayerAnimation targetAnimation;

    public override Transform target
    {
        get
        {
            return this._target;
        }
        set
        {
            this._target = value;
            // The target must carry PlayerAnimation, because it is used here without a check.
            this.targetAnimation = value.GetComponent<PlayerAnimation>();
            this.targetAnimation.playSpecialAnimation(this.shieldAnimation, this.finishStartShield, true, true);
        }
    }

    protected override void Awake()
    {
        base.Awake();
		this._addToPlayer = true;
        this.gameObject.renderer.enabled = false;
        MessageDispatcher.AddListener<LightMessager>("onStartLightChange", onLightChange);
        MessageDispatcher.AddListener<LightMessager>("onFinishLightChange", onLightChange);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        MessageDispatcher.RemoveListener<LightMessager>("onStartLightChange", onLightChange);
        MessageDispatcher.RemoveListener<LightMessager>("onFinishLightChange", onLightChange);
    }

    protected override void Update()
    {
        base.Update();
        if(waitingLight && !this.targetAnimation.isPlaingSpecialAnimation())
        {
            this.targetAnimation.playSpecialAnimation(this.shieldAnimation, this.finishStartShield, true, true);
        }
    }

    public void finishStartShield(tk2dAnimatedSprite sprite, int animation)
    {
        this.gameObject.renderer.enabled = true;
        targetAnimation.stopSpecialAnimation();
    }

    protected void onLightChange(Message message)
    {
        // The toggle relies on start and finish messages arriving in pairs.
        this.waitingLight = !this.waitingLight;
    }
}
