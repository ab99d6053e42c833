/*
 * Sets this object's renderer to draw above what it sits on, once in Start: ten orders above the
 * nearest renderer from the parent upward, or else on the default layer at the nearest UIWidget's
 * depth plus its panel's order plus ten.
 */
using UnityEngine;

public class FixSortOrderBehaviour:MonoBehaviour
{
	Renderer m_renderer=null;
	void Awake()
	{
		m_renderer=renderer;
	}
	
	void Start ()
	{
		updateSorting();
	}
	void LateUpdate()
	{
	}
	
	private void updateSorting()
	{
		if (m_renderer == null) {
			return;
		}
		
		// Starting the search at the parent keeps this object's own renderer out of it.
		var target=transform.parent.gameObject;
		var parentRenderer=target.GetComponentInParent<Renderer>();
		if(parentRenderer!=null)
		{
			m_renderer.sortingLayerID=parentRenderer.sortingLayerID;
			m_renderer.sortingOrder=parentRenderer.sortingOrder+10;
			return;
		}
		var widget=target.GetComponentInParent<UIWidget>();
		if(widget!=null)
		{
			
			m_renderer.sortingLayerID=0;
			m_renderer.sortingOrder=widget.depth+widget.panel.sortingOrder+10;
			return;
		}
		
	}
}
