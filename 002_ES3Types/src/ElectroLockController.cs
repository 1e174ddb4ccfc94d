/*
 * Plays the electro lock. ShowLockScreen clears the connections and the selection, paints each
 * indicator as disconnected, and subscribes to both connectors of every element. Each press then
 * either connects an element or becomes the new selection. EndGame unsubscribes before the base
 * class reports the result.
 */
using System;
using UnityEngine;

/// <summary>
/// The electro lock: tapping one connector and then the other connector of the same element
/// connects that element and lights its indicator; the lock opens once every element is connected.
/// </summary>
public class ElectroLockController : BaseLockController
{
	[SerializeField]
	private LockElement[] _lockElements;

	private bool[] _connectedElements;
	private Connector _selectedConnector;

	public override string CameraType => CameraTypes.OpenElectroLockCamera;

	public override string LoseType => AnalyticsKeys.Levels.LevelFinishTypes.ElectroLockLose;

	public override TutorialType TutorialType => TutorialType.OpenElectroLock;

	public new ElectroLockSettings Settings => (ElectroLockSettings)base.Settings;

	protected override void ShowLockScreen()
	{
		_connectedElements = new bool[_lockElements.Length];
		_selectedConnector = null;
		for (int i = 0; i < _lockElements.Length; i++)
		{
			SetIndicator(i);
			_lockElements[i].Connector1.OnDownEvent += ConnectorOnDownEvent;
			_lockElements[i].Connector2.OnDownEvent += ConnectorOnDownEvent;
		}
		ShowLockScreen<ElectroLockScreen>();
	}

	private void ConnectorOnDownEvent(ClickableGameButton button)
	{
		Connector connector = (Connector)button;
		// The element is found by either of its two connectors.
		int index = Array.FindIndex(_lockElements, x => x.Connector1 == connector || x.Connector2 == connector);
		if (_connectedElements[index])
			return;

		LockElement element = _lockElements[index];
		// An element connects only when the selection is its other connector. Otherwise the
		// pressed connector replaces the selection. For example, pressing A1 and then B1 selects
		// B1, and pressing B2 next connects B.
		if (_selectedConnector != null && _selectedConnector != connector
			&& (_selectedConnector == element.Connector1 || _selectedConnector == element.Connector2))
		{
			_connectedElements[index] = true;
			_selectedConnector = null;
			SetIndicator(index);
			// The lock opens only once every element is connected.
			if (Array.TrueForAll(_connectedElements, x => x))
				EndGame(true);
			return;
		}

		_selectedConnector = connector;
	}

	private void SetIndicator(int index)
	{
		LockElement element = _lockElements[index];
		// The materials are picked by the type of the element's first connector.
		ElectroLockSettingsInfo info = Array.Find(Settings.Infos, x => x.Type == element.Connector1.Type);
		element.Indicator.sharedMaterial = _connectedElements[index] ? info.ConnectedMaterial : info.DisconnectedMaterial;
	}

	protected override void EndGame(bool isOpenLock, bool isSkipped = false)
	{
		// Each game subscribes again in ShowLockScreen, so removing the handlers here keeps them
		// from stacking.
		foreach (LockElement element in _lockElements)
		{
			element.Connector1.OnDownEvent -= ConnectorOnDownEvent;
			element.Connector2.OnDownEvent -= ConnectorOnDownEvent;
		}
		base.EndGame(isOpenLock, isSkipped);
	}
}
