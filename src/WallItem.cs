/*
 * Wall item that stays hidden and passable while the target plays the wall clip; the clip's
 * callback shows the wall and makes its collider solid. Without a PlayerAnimation on the target
 * the clip never starts, so the wall stays hidden.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(MeshRenderer))]
public class WallItem : ItemBase {

    public string wallAnimation;

    protected PlayerAnimation playerAnimation;

    public override Transform target
    {
        get
        {
            return this._target;
        }
        set{
            this._target = value;
            this.playerAnimation = value.GetComponent<PlayerAnimation>();
            if (this.playerAnimation)
            {
                this.playerAnimation.playSpecialAnimation(this.wallAnimation, this.endWallAnimation, true, true);
            }
        }
    }

    protected override void Awake()
    {
        base.Awake();
        this.gameObject.renderer.enabled = false;
    }

    public void endWallAnimation(tk2dAnimatedSprite sprite, int animation)
    {
        this.playerAnimation.stopSpecialAnimation();
        this.renderer.enabled = true;
        // Clearing isTrigger turns the box into a blocking collider.
        this.GetComponent<BoxCollider>().isTrigger = false;
    }
}
