/*
 * A gem that rolls its own GemInfo when its tween starts. It then moves along three legs:
 * horizontally to pointA's x, then to pointB, then horizontally to pointC's x. On destruction it
 * fires gemDestoryed and kills the tweens still running on its transform.
 */
using System;
using UnityEngine;

public class GemObject : MonoBehaviour {
    protected GemInfo gem;

    public Action gemDestoryed;

    void Start () {
        IsDragged = false;
    }
	
	void Update () {

    }

    GoTween tween;

    public void StartTween(Vector3 pointA, Vector3 pointB, Vector3 pointC)
    {
        gem = GamFactory.instance().InitGem();

        tk2dSprite sp = this.gameObject.GetComponent<tk2dSprite>();

        bool success = sp.SetSprite(gem.SpriteName);

        // Raises the object by half the height of the sprite that was just set.
        transform.position = new Vector3(transform.position.x, transform.position.y + sp.GetBounds().extents.y, transform.position.z );

        tween = this.transform.positionTo(2.0f, new Vector3(pointA.x - transform.position.x,0f, 0f), true);
        tween.setOnCompleteHandler((TweenTest) => {
            
            var other = (Transform)((GoTween)TweenTest).target;
            // Offsets are relative and are taken from the current position when each leg starts,
            // so each leg ends on its target point's coordinates.
            var tween1 = other.positionTo(1.0f, new Vector3(pointB.x - transform.position.x, pointB.y - transform.position.y, 0f), true);
            tween1.setOnCompleteHandler((TweenTest2) => {
                var tween2 = other.positionTo(2.0f, new Vector3(pointC.x - transform.position.x, 0f, 0f),true);
            });
        });
    }

    public GemInfo GetGemInfo()
    {
        return gem;
    }
    
    void OnTriggerEnter2D(Collider2D other)
    {

    }

    bool isDragged;

    public bool IsDragged { get { return isDragged; } set { isDragged = value; } }

    private void OnDestroy()
    {
        if(gemDestoryed != null)
        {
            gemDestoryed();
        }
        if(tween != null)
        {
            Go.killAllTweensWithTarget(this.transform);
        }
    }
}
