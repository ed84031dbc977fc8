/*
 * Keeps one GuiManager instance that tracks which GuiPanels are shown and sends show, hide, solo
 * and interactivity requests to them. A panel can be named directly or by its index or group
 * fields. By index or group, every panel that CatalogAllPanels finds, inactive ones included, is
 * scanned and each match is acted on. On enable the component makes itself the instance and starts
 * an empty active list. It then runs Initialize on every panel before InitializeVisuals on any
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class GuiManager : MonoBehaviour
{
	/// <summary>
	/// Set by whichever GuiManager was enabled last, or by the Instance getter when none exists
	/// yet.
	/// </summary>
	private static GuiManager		_instance;
	private GuiPanel				_lastPanel;
	/// <summary>
	/// Panels shown through ShowPanel and not yet hidden through the untweened HidePanel; each
	/// panel appears at most once.
	/// </summary>
	List<GuiPanel>					_activePanels;
	
	public static GuiManager Instance
	{
		get { 
			// With no GuiManager enabled yet, a new GameObject with the component is created; its
			// OnEnable then builds the active list.
			if( _instance == null )
			{
				var obj = new GameObject("GuiManager");
				_instance = obj.AddComponent<GuiManager>();
			}
			return _instance;
		}
	}
	
	void OnEnable ()
	{
		_instance = this;

		// Recreated on every enable, so panels that were shown before a disable are no longer
		// tracked.
		_activePanels = new List<GuiPanel>();

		// run through our panels and run initialize so we know if they are always enabled or not
		foreach( var panel in CatalogAllPanels() )
			panel.Initialize();
		
		// run through all our our panels and see if they need to be enabled at start
		foreach( var panel in CatalogAllPanels() )
			panel.InitializeVisuals();

	}
		
		/// <summary>
		/// Records the panel as the last one shown, so HideLastPanel targets it. Adding is skipped
		/// if the panel is already listed, which keeps one entry per panel.
		/// </summary>
		public static void ShowPanel( GuiPanel panel )
		{
				Instance._lastPanel = panel;
				if( !Instance._activePanels.Contains( panel ) )
						Instance._activePanels.Add( panel );
				panel.IsActive = true;
		}

		/// <summary>
		/// Shows the panel first, then plays the tween group in the Shown direction, so the tween
		/// starts on a panel that is already active.
		/// </summary>
		public static void ShowPanel( GuiPanel panel, int tweenGroup )
		{
				ShowPanel( panel );
				panel.Tween( tweenGroup, Visibility.Shown, TweenDirection.None );
		}

		public static void ShowPanel( GuiPanel panel, int tweenGroup, TweenDirection direction )
		{
				ShowPanel( panel );
				panel.Tween( tweenGroup, Visibility.Shown, direction );
		}

		/// <summary>
		/// Several panels may share an index, and each match is shown; the last match becomes the
		/// last panel.
		/// </summary>
		public static void ShowPanel( int index )
		{
				foreach( var panel in CatalogAllPanels() )
				{
						if( panel.index == index )
								ShowPanel( panel );
				}
		}

	public static void ShowPanel( int index, int tweenGroup )
	{
		foreach( var panel in CatalogAllPanels() )
		{
			if( panel.index == index )
				ShowPanel( panel, tweenGroup );
		}
	}

	public static void ShowPanel( int index, int tweenGroup, TweenDirection direction )
	{
		foreach( var panel in CatalogAllPanels() )
		{
			if( panel.index == index )
				ShowPanel( panel, tweenGroup, direction );
		}
	}

		public static void HidePanel( GuiPanel panel )
		{
				Instance._activePanels.Remove( panel );
				panel.IsActive = false;
		}

		/// <summary>
		/// Only plays the Hidden tween; the panel stays in the active list and keeps IsActive.
		/// </summary>
		public static void HidePanel( GuiPanel panel, int tweenGroup )
		{
				panel.Tween( tweenGroup, Visibility.Hidden, TweenDirection.None );
		}

		public static void HidePanel( GuiPanel panel, int tweenGroup, TweenDirection direction )
		{
				panel.Tween( tweenGroup, Visibility.Hidden, direction );
		}

		public static void HidePanel( int index )
		{
				foreach( var panel in CatalogAllPanels() )
				{
						if( panel.index == index )
								HidePanel( panel );
				}
		}

		public static void HidePanel( int index, int tweenGroup )
		{
				foreach( var panel in CatalogAllPanels() )
				{
						if( panel.index == index )
								HidePanel( panel, tweenGroup );
				}
		}

		public static void HidePanel( int index, int tweenGroup, TweenDirection direction )
		{
				foreach( var panel in CatalogAllPanels() )
				{
						if( panel.index == index )
								HidePanel( panel, tweenGroup, direction );
				}
		}

	public static void SoloPanel( GuiPanel panel ) 
	{
		// Walks backwards because HidePanel removes entries from this same list; a forward index
		// would skip the entry that slides down.
		for( int i = Instance._activePanels.Count - 1; i >= 0; --i )
			HidePanel( Instance._activePanels[i] );

		ShowPanel( panel );
	}

		public static void SoloPanel( GuiPanel panel, int tweenGroup )
		{
				// ToList takes a copy, so HidePanel can remove from the live list during the loop.
				foreach( var guiPanel in Instance._activePanels.ToList() )
				{
						HidePanel( guiPanel );
				}
				ShowPanel( panel, tweenGroup );
		}

		public static void SoloPanel( GuiPanel panel, int tweenGroup, TweenDirection direction )
		{
				foreach( var guiPanel in Instance._activePanels.ToList() )
				{
						HidePanel( guiPanel );
				}
				ShowPanel( panel, tweenGroup, direction );
		}


	/// <summary>
	/// Hides whatever ShowPanel recorded last; a second call hides the same panel again.
	/// </summary>
	public static void HideLastPanel() 
	{
		HidePanel( Instance._lastPanel );
	}

		/// <summary>
		/// Tweens the last shown panel out; the panel argument is not used to pick the target.
		/// </summary>
		public static void HideLastPanel( GuiPanel panel, int tweenGroup )
		{
				HidePanel( Instance._lastPanel, tweenGroup );
		}

		public static void HideLastPanel( GuiPanel panel, int tweenGroup, TweenDirection direction )
		{
				HidePanel( Instance._lastPanel, tweenGroup, direction );
		}

	public static void HideAllPanels()
	{
		// Untweened, this covers every catalogued panel, not only the active ones; the tweened
		// overloads below use the active list.
		var panels = CatalogAllPanels();
		for( int i = 0; i < panels.Length; ++i )
			HidePanel( panels[i] );
	}

		public static void HideAllPanels( int tweenGroup )
		{
				// Copied to an array, since the hide calls run against the live list.
				var panels = Instance._activePanels.ToArray();
				for( int i = 0; i < panels.Length; ++ i )
				{
						HidePanel( panels[i], tweenGroup );
				}
		}

		public static void HideAllPanels( int tweenGroup, TweenDirection direction )
		{
				var panels = Instance._activePanels.ToArray();
				for( int i = 0; i < panels.Length; ++ i )
				{
						HidePanel( panels[i], tweenGroup, direction );
				}
		}


	/// <summary>
	/// Interactivity is a separate switch from visibility; it does not touch the active list.
	/// </summary>
	public static void ActivatePanel( GuiPanel panel ) 
	{
		panel.IsInteractive = true;
	}
	
	public static void DeactivatePanel( GuiPanel panel ) 
	{
		panel.IsInteractive = false;
	}

	public static void ActivateAllPanels() 
	{
		var panels = CatalogAllPanels();
		foreach( var panel in panels ) 
			panel.IsInteractive = true;
	}
	
	public static void DeactivateAllPanels() 
	{
		var panels = CatalogAllPanels();
		foreach( var panel in panels )
			panel.IsInteractive = false;
	}
	
	public static void ActivatePanelIndex( int index )
	{
		GuiPanel[] panels = CatalogAllPanels();
		foreach( var panel in panels ) 
		{
			if( panel.index == index )
				panel.IsInteractive = true;
		}
	}

	public static void DeactivatePanelIndex( int index )
	{
		GuiPanel[] panels = CatalogAllPanels();
		foreach (GuiPanel panel in panels) 
		{
			if( panel.index == index )
				panel.IsInteractive = false;
		}
	}
	
	public static void ActivatePanelGroup( string group )
	{
		var panels = CatalogAllPanels();
		foreach (GuiPanel panel in panels) 
		{
			// Group match is an exact, case-sensitive string comparison.
			if( panel.group == group )
				panel.IsInteractive = true;
		}
	}
	
	public static void DeactivatePanelGroup( string group ) 
	{
		GuiPanel[] panels = CatalogAllPanels();
		foreach (GuiPanel panel in panels) 
		{
			if ( panel.group == group )
				panel.IsInteractive = false;
		}
	}
	
	/// <summary>
	/// Resources.FindObjectsOfTypeAll also returns inactive objects, so hidden panels can still be
	/// found by index or group.
	/// </summary>
	public static GuiPanel[] CatalogAllPanels() 
	{
		return Resources.FindObjectsOfTypeAll<GuiPanel>();
	}
}
