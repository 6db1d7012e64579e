/*
 * Shows a floating "+amount" heart gain and hands the object back through a callback. SetData
 * finds and caches the child Text and Image, shows the formatted amount, fades both out over 0.7
 * seconds, and schedules Action after the given life.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GainHeart : MonoBehaviour
{
	public const string PREFAB = "GetHearts";

	Text comp_txt;
	Image comp_image;

	Action<GameObject> action;

	void Awake()
	{
		// The DestroyAfterTime component is switched off here, so the object's lifetime is left to
		// the callback passed to SetData.
		MirzaBeig.ParticleSystems.DestroyAfterTime com = gameObject.GetComponent<MirzaBeig.ParticleSystems.DestroyAfterTime>();
		if( com != null )
			com.enabled = false;
	}

	public void SetData( Transform parentT, ScottGarland.BigInteger data, float life = 1, Action<GameObject> act = null )
	{
		action = act;
		var tr = transform;
		if( comp_txt == null )
			comp_txt = Util.Find_N_Get<Text>(tr, "Text");
		// If either child is missing, the method returns before Invoke, so the callback never runs
		// for this call.
		if( comp_txt == null )
			return;

		if( comp_image == null )
			comp_image = Util.Find_N_Get<Image>(tr, "Image");
		if( comp_image == null )
			return;

		gameObject.SetActive(true);

		Util.SetText( comp_txt, "+" + Public_Argument.GET.GetBigIntStr( data, false ) );
		comp_txt.CrossFadeAlpha( 0.0f, 0.7f, false );
		comp_image.CrossFadeAlpha( 0.0f, 0.7f, false );

		// SetParent keeps the world transform by default, which can change the local scale; the
		// scale is therefore reset to one straight after.
		tr.SetParent( parentT );
		tr.localScale = Vector3.one;

		Invoke( "Action", life );
	}

	void Action()
	{
		if( action == null )
			return;

		action( gameObject );
	}
}
