using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the lock panels (simple, electro, fingerprint): takes the lock's settings, shows the
/// lock screen, counts the game time down and reports whether the lock was opened.
/// </summary>
public abstract class BaseLockController : MonoBehaviour
{
	public event Action<float> OnGameTimeChanged;

	/// <summary>
	/// Raised once per game with its result: true when the lock is opened.
	/// </summary>
	public event Action<bool> OnLockOpened;

	private BaseLockSettings _settings;
	private float _gameTime;
	private bool _isPlaying;
	private ScreenBase _previousScreen;

	public abstract string CameraType { get; }

	public abstract string LoseType { get; }

	public abstract TutorialType TutorialType { get; }

	public BaseLockSettings Settings => _settings;

	public bool IsPlaying => _isPlaying;

	public virtual void SetSettings(BaseLockSettings settings)
	{
		_settings = settings;
	}

	/// <summary>
	/// Starts a game with the settings set last: the lock screen shows and the game time runs.
	/// </summary>
	public void Show()
	{
		_gameTime = _settings.GameTime;
		_isPlaying = true;
		_previousScreen = ScreensManager.Instance.GetCurrentScreen<ScreenBase>();
		CameraController cameraController = FindObjectOfType<CameraController>();
		if (cameraController != null)
			cameraController.SetNewCameraInfo(CameraType);
		GameManager.Instance.OnGameOver += OnGameOver;
		ShowLockScreen();
		OnGameTimeChanged?.Invoke(_gameTime);
	}

	protected abstract void ShowLockScreen();

	protected virtual void Update()
	{
		if (!_isPlaying)
			return;

		_gameTime = Mathf.Max(0f, _gameTime - Time.deltaTime);
		OnGameTimeChanged?.Invoke(_gameTime);
		if (_gameTime <= 0f)
			EndGame(false);
	}

	/// <summary>
	/// A skip ends the game as lost; the game over it raised shows the finish screen.
	/// </summary>
	private void OnGameOver(bool isWin)
	{
		EndGame(isWin, true);
	}

	/// <summary>
	/// Ends the game once: an opened lock returns to the screen shown before it; a lost one (time
	/// out) loses the level.
	/// </summary>
	protected virtual void EndGame(bool isOpenLock, bool isSkipped = false)
	{
		if (!_isPlaying)
			return;

		_isPlaying = false;
		GameManager.Instance.OnGameOver -= OnGameOver;

		// Handlers are dropped once the result is raised, so a later lock's result reaches only the
		// door that started it.
		Action<bool> onLockOpened = OnLockOpened;
		OnLockOpened = null;
		onLockOpened?.Invoke(isOpenLock);
		if (isOpenLock && _previousScreen != null)
			ScreensManager.Instance.ShowScreen(_previousScreen);
		else if (!isOpenLock && !isSkipped)
			GameManager.Instance.GameOver(false);
	}

	protected void ShowLockScreen<T>() where T : LockScreenBase
	{
		ScreensManager.Instance.ShowScreen<T>(new LockScreenShowInfo { LockController = this });
	}
}
