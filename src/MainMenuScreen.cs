/*
 * Runs the game's main menu: it lays out a set of textured quad buttons, slides them on and off
 * screen, reads pointer input and turns clicks into settings changes, scene loads, a progress
 * reset or an application quit. Start lays out every element once through SetUpGui, SetUpUVs and
 * SetUpLanguageTextures. After that, Update either handles input (in the idle and dialog states)
 * or advances the slide for the current state. All methods share the menuState field: click
 * handlers set it, UpdateGuiItems moves it on when a slide ends, and SetButtonsVisible decides
 * from it which objects are active. Settings are read from and written back to
 * SettingsManager.Instance, and the button pictures follow them.
 */
using UnityEngine;

public class MainMenuScreen : GameScreen 
{
	/// <summary>
	/// Menu modes. InScreen is the idle state in which clicks are read. The two YesNo states show a
	/// confirmation dialog. The MovingIn and MovingOut states animate one group of buttons and
	/// block input. OutScreen is entered once the menu has been left.
	/// </summary>
	private enum MenuState { MainButtonsMovingIn = 0, MainButtonsMovingOut = 1, SettingsButtonsMovingIn = 2, 
		SettingsButtonsMovingOut = 3, SocialButtonsMovingIn = 4, SocialButtonsMovingOut = 5, 
		YesNoResetPregressDialog = 6, YesNoExitDialog = 7, InScreen = 8, OutScreen = 9 }

	/// <summary>
	/// Scene objects assigned outside code. SetUpGui dereferences every one of them, so leaving any
	/// unassigned makes Start fail with an exception.
	/// </summary>
	public Transform PlayButton;
	public Transform SettingsButton;
	public Transform PlusButton;
	public Transform ExitButton;
	public Transform SoundButton;
	public Transform MusicButton;
	public Transform LanguageButton;
	public Transform ResetButton;
	public Transform AboutButton;
	public Transform FacebookButton;
	public Transform TwitterButton;
	public Transform ResetWarningMessage;
	public Transform ExitWarningMessage;
	public Transform YesButton;
	public Transform NoButton;
	public Transform Title;
	
	// Positions in	
	private Vector3 playButtonPositionIn;
	private Vector3 settingsButtonPositionIn;
	private Vector3 plusButtonPositionIn;
	private Vector3 exitButtonPositionIn;
	private Vector3 soundButtonPositionIn;
	private Vector3 musicButtonPositionIn;
	private Vector3 languageButtonPositionIn;
	private Vector3 resetButtonPositionIn;
	private Vector3 aboutButtonPositionIn;
	private Vector3 facebookButtonPositionIn;
	private Vector3 twitterButtonPositionIn;

	// Positions out	
	private Vector3 playButtonPositionOut;
	private Vector3 settingsButtonPositionOut;
	private Vector3 plusButtonPositionOut;
	private Vector3 exitButtonPositionOut;
	private Vector3 soundButtonPositionOut;
	private Vector3 musicButtonPositionOut;
	private Vector3 languageButtonPositionOut;
	private Vector3 resetButtonPositionOut;
	private Vector3 aboutButtonPositionOut;
	private Vector3 facebookButtonPositionOut;
	private Vector3 twitterButtonPositionOut;
	
	/// <summary>
	/// Per-button slide rates, each equal to the vertical distance between that button's in and out
	/// positions. UpdateGuiItems multiplies them by GuiSpeed and Time.deltaTime, so every button
	/// covers its own distance in the same time, 1 / GuiSpeed seconds, however far it travels.
	/// </summary>
	private float playButtonSpeed;
	private float settingsButtonSpeed;
	private float plusButtonSpeed;
	private float exitButtonSpeed;
	private float soundButtonSpeed;
	private float musicButtonSpeed;
	private float languageButtonSpeed;
	private float resetButtonSpeed;
	private float aboutButtonSpeed;
	private float facebookButtonSpeed;
	private float twitterButtonSpeed;

	/// <summary>
	/// Current menu mode; Update, SetButtonsVisible and the click handlers all branch on it.
	/// </summary>
	private MenuState menuState;

	/// <summary>
	/// Set by the Play and About clicks so that UpdateGuiItems knows which scene to load once the
	/// main buttons finish sliding out. Play is checked first if both are set.
	/// </summary>
	private bool allowPlaying;
	private bool allowAbout;

	/// <summary>
	/// Step in the music button's three-step cycle: 0 means music off, and 1 and 2 mean music on
	/// with MusicStyle 1 or 2.
	/// </summary>
	private int musicButtonState;

	/// <summary>
	/// Whether the settings column and the social pair are meant to be open. Each click on the
	/// settings or plus button flips its flag and picks the matching slide-in or slide-out state.
	/// </summary>
	private bool settingsButtonsVisible;
	private bool socialButtonsVisible;
		
	
	protected override void Start () 
	{
		base.Start();
		
		AudioManager.Instance.PlayBackgroundMusic();

		// SetUpGui must run before SetUpUVs, because SetUpPlusUVs picks the plus icon from
		// socialButtonsVisible, which SetUpGui resets to false.
		SetUpGui();
		SetUpUVs();
		SetUpLanguageTextures();
	}

	/// <summary>
	/// Computes each element's scale, its on-screen (in) and off-screen (out) position and its
	/// slide speed. It then parks every sliding button at its out position and starts the menu in
	/// MainButtonsMovingIn. Positions are built around an origin at (0, 0), using half of
	/// Screen.width and Screen.height as the edges. GuiPositionZ and GuiPositionSecondaryZ are the
	/// two depths used.
	/// </summary>
	protected override void SetUpGui()
	{
		// Set up scales
		PlayButton.localScale = playButtonRegularScale;
		// The Facebook, Twitter and text quads are multiplied by a factor rather than set to a
		// fixed scale, so they keep the proportions given to them in the scene.
		SettingsButton.localScale = commonButtonRegularScale;
		PlusButton.localScale = commonButtonRegularScale;
		ExitButton.localScale = commonButtonRegularScale;
		SoundButton.localScale = commonButtonRegularScale;
		MusicButton.localScale = commonButtonRegularScale;
		LanguageButton.localScale = commonButtonRegularScale;
		ResetButton.localScale = commonButtonRegularScale;
		AboutButton.localScale = commonButtonRegularScale;
		FacebookButton.localScale *= buttonDh;
		TwitterButton.localScale *= buttonDh;
		YesButton.localScale = commonButtonRegularScale;
		NoButton.localScale = commonButtonRegularScale;
		Title.localScale *= textDh;
		ResetWarningMessage.localScale *= textDh;
		ExitWarningMessage.localScale *= textDh;

		// Reposition elements
		int playButtonScaledHeight = (int)(PlayButton.localScale.z * GuiScale);
		// Sizes in the same units as the positions below: local scale x is the width and local
		// scale z is the height, each times GuiScale and truncated to a whole number. The later
		// halvings are integer divisions too, so an odd size such as 101 halves to 50.
		int settingsButtonScaledWidth = (int)(SettingsButton.localScale.x * GuiScale);
		int settingsButtonScaledHeight = (int)(SettingsButton.localScale.z * GuiScale);
		int plusButtonScaledWidth = (int)(PlusButton.localScale.x * GuiScale);
		int plusButtonScaledHeight = (int)(PlusButton.localScale.z * GuiScale);
		int exitButtonScaledWidth = (int)(ExitButton.localScale.x * GuiScale);
		int exitButtonScaledHeight = (int)(ExitButton.localScale.z * GuiScale);
		int soundButtonScaledHeight = (int)(SoundButton.localScale.z * GuiScale);
		int musicButtonScaledHeight = (int)(MusicButton.localScale.z * GuiScale);
		int languageButtonScaledHeight = (int)(LanguageButton.localScale.z * GuiScale);
		int resetButtonScaledHeight = (int)(ResetButton.localScale.z * GuiScale);
		int aboutButtonScaledHeight = (int)(AboutButton.localScale.z * GuiScale);
		int resetWarningMessageScaledHeight = (int)(ResetWarningMessage.localScale.z * GuiScale);
		int exitWarningMessageScaledHeight = (int)(ExitWarningMessage.localScale.z * GuiScale);
		int yesButtonScaledWidth = (int)(YesButton.localScale.x * GuiScale);
		int yesButtonScaledHeight = (int)(YesButton.localScale.z * GuiScale);		
		int noButtonScaledWidth = (int)(NoButton.localScale.x * GuiScale);
		int noButtonScaledHeight = (int)(NoButton.localScale.z * GuiScale);
		int titleScaledHeight = (int)(Title.localScale.z * GuiScale);
		
		// Title in position
		Title.transform.position = new Vector3(0, Screen.height / 2 - titleScaledHeight, 
		                                       GuiPositionZ);
	
		// The title's centre sits one scaled title height below the top edge. The play button's
		// centre sits half a title height plus a full play-button height below that. Example with
		// Screen.height 800, title height 100 and play height 120: title y = 400 - 100 = 300, and
		// play y = 300 - 50 - 120 = 130.
		playButtonPositionIn = new Vector3(0, Title.transform.position.y - titleScaledHeight / 2 
		                                   - playButtonScaledHeight, GuiPositionZ);
		// Settings, plus and exit sit in a row along the bottom edge, each GuiButtonDistance away
		// from it. Plus follows settings to the right with one more gap, and exit sits against the
		// right edge.
		settingsButtonPositionIn = new Vector3(-Screen.width / 2 + settingsButtonScaledWidth / 2 
		                                       + GuiButtonDistance,
		                                       -Screen.height / 2 + settingsButtonScaledHeight / 2
		                                       + GuiButtonDistance, GuiPositionZ);
		plusButtonPositionIn = new Vector3(-Screen.width / 2 + settingsButtonScaledWidth
		                                   + plusButtonScaledWidth / 2 + 2 *GuiButtonDistance,
		                                   -Screen.height / 2 + plusButtonScaledHeight / 2
		                                   + GuiButtonDistance, GuiPositionZ);
		exitButtonPositionIn = new Vector3(Screen.width / 2 - exitButtonScaledWidth / 2
		                                   - GuiButtonDistance,
		                                   -Screen.height / 2 + exitButtonScaledHeight / 2 
		                                   + GuiButtonDistance, GuiPositionZ);
		// Sound, music, language, reset and about form a column above the settings button on the
		// secondary depth, with about lowest and sound highest. Each centre adds the heights of
		// everything below it plus one GuiButtonDistance per gap. Example with Screen.height 800,
		// all heights 80 and a distance of 10: settings y = -350, about y = -400 + 80 + 40 + 20 =
		// -260, then reset -170, language -80, music 10 and sound 100, each 90 apart.
		soundButtonPositionIn = new Vector3(settingsButtonPositionIn.x, -Screen.height / 2 
		                                    + settingsButtonScaledHeight + aboutButtonScaledHeight
		                                    + resetButtonScaledHeight + languageButtonScaledHeight
		                                    + musicButtonScaledHeight + soundButtonScaledHeight / 2
		                                    + 6 * GuiButtonDistance, GuiPositionSecondaryZ);
		musicButtonPositionIn = new Vector3(settingsButtonPositionIn.x, -Screen.height / 2 
		                                    + settingsButtonScaledHeight + aboutButtonScaledHeight
		                                    + resetButtonScaledHeight + languageButtonScaledHeight
		                                    + musicButtonScaledHeight / 2 
		                                    + 5 * GuiButtonDistance, GuiPositionSecondaryZ);
		languageButtonPositionIn = new Vector3(settingsButtonPositionIn.x, -Screen.height / 2 
		                                       + settingsButtonScaledHeight + aboutButtonScaledHeight
		                                       + resetButtonScaledHeight + languageButtonScaledHeight / 2 
		                                       + 4 * GuiButtonDistance, GuiPositionSecondaryZ);
		resetButtonPositionIn = new Vector3(settingsButtonPositionIn.x, -Screen.height / 2 
		                                    + settingsButtonScaledHeight + aboutButtonScaledHeight
		                                    + resetButtonScaledHeight / 2 + 3 * GuiButtonDistance, 
		                                    GuiPositionSecondaryZ);
		aboutButtonPositionIn = new Vector3(settingsButtonPositionIn.x, -Screen.height / 2 
		                                    + settingsButtonScaledHeight + aboutButtonScaledHeight / 2 
		                                    + 2 * GuiButtonDistance, GuiPositionSecondaryZ);	
		// The social pair stands in a column above the plus button, with Facebook level with the
		// reset button and Twitter level with the about button.
		facebookButtonPositionIn = new Vector3(plusButtonPositionIn.x, resetButtonPositionIn.y,
		                                       GuiPositionSecondaryZ);
		twitterButtonPositionIn = new Vector3(plusButtonPositionIn.x, aboutButtonPositionIn.y,
		                                      GuiPositionSecondaryZ);

		// Set up out positions	
		playButtonPositionOut = new Vector3(0, -Screen.height / 2 - playButtonScaledHeight / 2,
		                                    GuiPositionZ);
		// Each main button's out position keeps its x but moves its centre half a button height
		// below the bottom edge, so the whole quad is just off screen. For the play button in the
		// example above that is -400 - 60 = -460.
		settingsButtonPositionOut = new Vector3(-Screen.width / 2 + settingsButtonScaledWidth / 2 
		                                        + GuiButtonDistance,
		                                        -Screen.height / 2 - settingsButtonScaledHeight / 2, 
		                                        GuiPositionZ);
		plusButtonPositionOut = new Vector3(-Screen.width / 2 + settingsButtonScaledWidth
		                                    + plusButtonScaledWidth / 2 + 2 * GuiButtonDistance,
		                                    -Screen.height / 2 - plusButtonScaledHeight / 2, GuiPositionZ);
		exitButtonPositionOut = new Vector3(Screen.width / 2 - exitButtonScaledWidth / 2 
		                                    - GuiButtonDistance,
		                                    -Screen.height / 2 - exitButtonScaledHeight / 2, GuiPositionZ);	
		// The column buttons never leave the screen. Their out position is the settings button's
		// in position on the secondary depth, so they collapse onto it and rise out of it. The
		// social pair likewise collapses onto the plus button's in position.
		soundButtonPositionOut = new Vector3(settingsButtonPositionOut.x, settingsButtonPositionIn.y,
		                                     GuiPositionSecondaryZ);
		musicButtonPositionOut = new Vector3(settingsButtonPositionOut.x, settingsButtonPositionIn.y,
		                                     GuiPositionSecondaryZ);
		languageButtonPositionOut = new Vector3(settingsButtonPositionOut.x, settingsButtonPositionIn.y,
		                                        GuiPositionSecondaryZ);
		resetButtonPositionOut = new Vector3(settingsButtonPositionOut.x, settingsButtonPositionIn.y,
		                                     GuiPositionSecondaryZ);
		aboutButtonPositionOut = new Vector3(settingsButtonPositionOut.x, settingsButtonPositionIn.y,
		                                     GuiPositionSecondaryZ);
		facebookButtonPositionOut = new Vector3(plusButtonPositionIn.x, plusButtonPositionIn.y,
		                                        GuiPositionSecondaryZ);
		twitterButtonPositionOut = new Vector3(plusButtonPositionIn.x, plusButtonPositionIn.y,
		                                       GuiPositionSecondaryZ);

		// Set up speeds		
		playButtonSpeed = Mathf.Abs(playButtonPositionIn.y - playButtonPositionOut.y);
		// Continuing the example, play travels from -460 to 130, so its speed is 590. With a
		// GuiSpeed of 2 it moves 1180 * Time.deltaTime per frame and arrives in half a second.
		settingsButtonSpeed = Mathf.Abs(settingsButtonPositionIn.y - settingsButtonPositionOut.y);
		plusButtonSpeed = Mathf.Abs(plusButtonPositionIn.y - plusButtonPositionOut.y);
		exitButtonSpeed = Mathf.Abs(exitButtonPositionIn.y - exitButtonPositionOut.y);
		
		soundButtonSpeed = Mathf.Abs(soundButtonPositionIn.y - soundButtonPositionOut.y);
		musicButtonSpeed = Mathf.Abs(musicButtonPositionIn.y - musicButtonPositionOut.y);
		languageButtonSpeed = Mathf.Abs(languageButtonPositionIn.y - languageButtonPositionOut.y);
		resetButtonSpeed = Mathf.Abs(resetButtonPositionIn.y - resetButtonPositionOut.y);
		aboutButtonSpeed = Mathf.Abs(aboutButtonPositionIn.y - aboutButtonPositionOut.y);
		
		facebookButtonSpeed = Mathf.Abs(facebookButtonPositionIn.y - facebookButtonPositionOut.y);
		twitterButtonSpeed = Mathf.Abs(twitterButtonPositionIn.y - twitterButtonPositionOut.y);
		
		// Initial positions
		PlayButton.transform.position = playButtonPositionOut;		
		// Every sliding button starts at its out position; the main row then rises during
		// MainButtonsMovingIn.
		SettingsButton.transform.position = settingsButtonPositionOut;
		ExitButton.transform.position = exitButtonPositionOut;		
		SoundButton.transform.position = soundButtonPositionOut;
		MusicButton.transform.position = musicButtonPositionOut;
		LanguageButton.transform.position = languageButtonPositionOut;
		ResetButton.transform.position = resetButtonPositionOut;
		AboutButton.transform.position = aboutButtonPositionOut;
		PlusButton.transform.position = plusButtonPositionOut;
		FacebookButton.transform.position = facebookButtonPositionOut;
		TwitterButton.transform.position = twitterButtonPositionOut;
					
		// Only the Facebook button's renderer is switched off here; the object stays active and
		// still slides with the Twitter button.
		FacebookButton.renderer.enabled = false;

		// The dialog text sits just above y = 0. The yes and no buttons sit below y = 0, one on
		// each side of the centre line, pushed apart by their widths plus GuiButtonDistance.
		ResetWarningMessage.transform.position = new Vector3(0, 0 + resetWarningMessageScaledHeight / 2,
		                                                     GuiPositionZ);
		ExitWarningMessage.transform.position = new Vector3(0, 0 + exitWarningMessageScaledHeight / 2,
		                                                    GuiPositionZ);

		YesButton.transform.position = new Vector3(0 - yesButtonScaledWidth - GuiButtonDistance,
		                                           0 - yesButtonScaledHeight / 2, GuiPositionZ);		
		NoButton.transform.position = new Vector3(0 + noButtonScaledWidth + GuiButtonDistance,
		                                          0 - noButtonScaledHeight / 2, GuiPositionZ);

		// The menu begins by sliding its main row in; input is ignored until that finishes and the
		// state becomes InScreen.
		menuState = MenuState.MainButtonsMovingIn;

		allowPlaying = false;
		allowAbout = false;
		
		// musicButtonState mirrors the saved music settings, so the first music click moves on to
		// the next step of the cycle.
		if (SettingsManager.Instance.IsMusicOn)
		{
			if (SettingsManager.Instance.MusicStyle == 1)
			{
				musicButtonState = 1;
			}
			else if (SettingsManager.Instance.MusicStyle == 2)
			{
				musicButtonState = 2;
			}
		}
		else 
		{
			musicButtonState = 0;
		}

		settingsButtonsVisible = false;
		socialButtonsVisible = false;

		// Applies the starting visibility at once, so the first frame already hides the dialog,
		// the settings column and the social pair.
		SetButtonsVisible();
	} // End of SetUpGui	

	/// <summary>
	/// Assigns each quad's texture coordinates so it shows one rectangle of its material's texture.
	/// Each array lists the corners as upper-left, upper-right, lower-left, lower-right in texture
	/// space, and Unity requires as many entries as the mesh has vertices. Reading MeshFilter.mesh
	/// gives the button its own mesh instance, so changing its UVs leaves other users of the same
	/// mesh asset untouched. Buttons whose picture depends on a setting have their own helper,
	/// which the click handlers call again after the setting changes.
	/// </summary>
	private void SetUpUVs()
	{

		//  Start button
		Mesh playButtonMesh = PlayButton.GetComponent<MeshFilter>().mesh;
		playButtonMesh.uv = new Vector2[]{new Vector2(0.502f, 0.8735f), new Vector2(1f, 0.8735f), 
											  new Vector2(0.502f, 0.375f), new Vector2(1f, 0.375f)};
		
		// Settings 
		Mesh settingsButtonMesh = SettingsButton.GetComponent<MeshFilter>().mesh;
		settingsButtonMesh.uv = new Vector2[]{new Vector2(0.25f, 0.375f), new Vector2(0.375f, 0.375f), 
											  new Vector2(0.25f, 0.25f), new Vector2(0.375f, 0.25f)};			
		
		// Plus 
		SetUpPlusUVs();

		// Exit
		Mesh exitButtonMesh = ExitButton.GetComponent<MeshFilter>().mesh;
		exitButtonMesh.uv = new Vector2[]{new Vector2(0.5f, 1f), new Vector2(0.625f, 1f), 
											  new Vector2(0.5f, 0.875f), new Vector2(0.625f, 0.875f)};			

		// Sound 
		SetUpSoundUVs();
		
		// Music 
		SetUpMusicUVs();
		
		// Language 
		SetUpLanguageUVs();
		
		// Reset
		Mesh resetButtonMesh = ResetButton.GetComponent<MeshFilter>().mesh;
		resetButtonMesh.uv = new Vector2[]{new Vector2(0f, 0.375f), new Vector2(0.125f, 0.375f), 
											  new Vector2(0f, 0.25f), new Vector2(0.125f, 0.25f)};

		// About 
		Mesh aboutButtonMesh = AboutButton.GetComponent<MeshFilter>().mesh;
		aboutButtonMesh.uv = new Vector2[]{new Vector2(0f, 1f), new Vector2(0.125f, 1f), 
											  new Vector2(0f, 0.875f), new Vector2(0.125f, 0.875f)};
		
		// Facebook 
		Mesh facebookButtonMesh = FacebookButton.GetComponent<MeshFilter>().mesh;
		facebookButtonMesh.uv = new Vector2[]{new Vector2(0.626f, 1f), new Vector2(0.75f, 1f), 
											  new Vector2(0.626f, 0.875f), new Vector2(0.75f, 0.875f)};
		
		// Twitter 
		Mesh twitterButtonMesh = TwitterButton.GetComponent<MeshFilter>().mesh;
		twitterButtonMesh.uv = new Vector2[]{new Vector2(0.626f, 0.374f), new Vector2(0.75f, 0.374f), 
											  new Vector2(0.626f, 0.25f), new Vector2(0.75f, 0.25f)};
		
		// Yes button
		Mesh yesButtonMesh = YesButton.GetComponent<MeshFilter>().mesh;
		yesButtonMesh.uv = new Vector2[]{new Vector2(0.75f, 0.375f), new Vector2(0.875f, 0.375f), 
											  new Vector2(0.75f, 0.25f), new Vector2(0.875f, 0.25f)};

		// No button
		Mesh noButtonMesh = NoButton.GetComponent<MeshFilter>().mesh;
		noButtonMesh.uv = new Vector2[]{new Vector2(0.125f, 0.875f), new Vector2(0.25f, 0.875f), 
											  new Vector2(0.125f, 0.75f), new Vector2(0.25f, 0.75f)};
		
		// Exit 
		Mesh exitWarningMessageMesh = ExitWarningMessage.GetComponent<MeshFilter>().mesh;
		exitWarningMessageMesh.uv = new Vector2[]{new Vector2(0f, 0.46972656f), 
			                                      new Vector2(0.48828125f, 0.46972656f), 
											      new Vector2(0f, 0.3232422f), 
												  new Vector2(0.48828125f, 0.3232422f)};
	
		// Reset 
		Mesh resetWarningMessageMesh = ResetWarningMessage.GetComponent<MeshFilter>().mesh;
		resetWarningMessageMesh.uv = new Vector2[]{new Vector2(0.16503906f, 0.31933594f), 
			                                       new Vector2(0.6533203f, 0.31933594f), 
											       new Vector2(0.16503906f, 0.17285156f), 
												   new Vector2(0.6533203f, 0.17285156f)};
	}

	/// <summary>
	/// Chooses between two sound icons from SettingsManager.Instance.IsSoundsOn; SoundButtonClick
	/// calls it after flipping that flag.
	/// </summary>
	private void SetUpSoundUVs()
	{
		Mesh soundButtonMesh = SoundButton.GetComponent<MeshFilter>().mesh;
		if (SettingsManager.Instance.IsSoundsOn)
		{
			soundButtonMesh.uv = new Vector2[]{new Vector2(0.5f, 0.375f), new Vector2(0.625f, 0.375f), 
											  new Vector2(0.5f, 0.25f), new Vector2(0.625f, 0.25f)};
		}
		else
		{
			soundButtonMesh.uv = new Vector2[]{new Vector2(0.375f, 0.375f), new Vector2(0.5f, 0.375f), 
											  new Vector2(0.375f, 0.25f), new Vector2(0.5f, 0.25f)};
		}
	}

	/// <summary>
	/// Picks the icon for music off, style 1 or style 2 from the saved settings. If music is on
	/// with any other MusicStyle, the UVs are left as they were.
	/// </summary>
	private void SetUpMusicUVs()
	{
		Mesh musicButtonMesh = MusicButton.GetComponent<MeshFilter>().mesh;
		if (SettingsManager.Instance.IsMusicOn)
		{
			if (SettingsManager.Instance.MusicStyle == 1)
			{
				musicButtonMesh.uv = new Vector2[]{new Vector2(0f, 0.875f), new Vector2(0.125f, 0.875f), 
												  new Vector2(0f, 0.75f), new Vector2(0.125f, 0.75f)};
			}
			else if (SettingsManager.Instance.MusicStyle == 2)
			{
				musicButtonMesh.uv = new Vector2[]{new Vector2(0.125f, 0.25f), new Vector2(0.25f, 0.25f), 
												  new Vector2(0.125f, 0.125f), new Vector2(0.25f, 0.125f)};
			}
		}
		else
		{
			musicButtonMesh.uv = new Vector2[]{new Vector2(0.875f, 1f), new Vector2(1f, 1f), 
											  new Vector2(0.875f, 0.875f), new Vector2(1f, 0.875f)};
		}
	}

	/// <summary>
	/// English gets one icon and every other language gets the second one; LanguageButtonClick
	/// calls this after switching.
	/// </summary>
	private void SetUpLanguageUVs()
	{
		Mesh languageButtonMesh = LanguageButton.GetComponent<MeshFilter>().mesh;
		if (SettingsManager.Instance.Language == Language.En)
		{
			languageButtonMesh.uv = new Vector2[]{new Vector2(0.875f, 0.375f), new Vector2(1f, 0.375f), 
											  new Vector2(0.875f, 0.25f), new Vector2(1f, 0.25f)};
		}
		else
		{
			languageButtonMesh.uv = new Vector2[]{new Vector2(0f, 0.25f), new Vector2(0.125f, 0.25f), 
											  new Vector2(0f, 0.125f), new Vector2(0.125f, 0.125f)};
		}
	}

	/// <summary>
	/// The plus icon follows socialButtonsVisible, so PlusButtonClick calls this after flipping the
	/// flag.
	/// </summary>
	private void SetUpPlusUVs()
	{
		Mesh plusButtonMesh = PlusButton.GetComponent<MeshFilter>().mesh;
		if (!socialButtonsVisible)
		{
			plusButtonMesh.uv = new Vector2[]{new Vector2(0.25f, 0.875f), new Vector2(0.375f, 0.875f), 
											  new Vector2(0.25f, 0.75f), new Vector2(0.375f, 0.75f)};
		}
		else 
		{
			plusButtonMesh.uv = new Vector2[]{new Vector2(0.375f, 1f), new Vector2(0.5f, 1f), 
											  new Vector2(0.375f, 0.875f), new Vector2(0.5f, 0.875f)};
		}
	}

	/// <summary>
	/// Swaps the texture on the reset warning's shared material between the English and Russian
	/// textures. A shared material is used by every renderer that references it, so all of them
	/// change with it. The UVs set in SetUpUVs then select the message from whichever texture is
	/// current.
	/// </summary>
	private void SetUpLanguageTextures()
	{
		if (SettingsManager.Instance.Language == Language.En)
		{
			ResetWarningMessage.renderer.sharedMaterial.mainTexture = SettingsManager.Instance.EnTexture;
		}
		else
		{
			ResetWarningMessage.renderer.sharedMaterial.mainTexture = SettingsManager.Instance.RuTexture;
		}
	}

	/// <summary>
	/// Input is handled only in the idle and dialog states. During any slide the frame goes to
	/// animation, so clicks are ignored until the slide ends. Visibility is recomputed afterwards
	/// in the same frame, so a state change made by a click or by the end of a slide shows at once.
	/// </summary>
	private void Update()
	{
		if (menuState == MenuState.InScreen || menuState == MenuState.YesNoResetPregressDialog
		    || menuState == MenuState.YesNoExitDialog) 
		{
			ProcessSelection();
		}
		else 
		{
			UpdateGuiItems();
		}

		SetButtonsVisible();
	}

	/// <summary>
	/// Each frame first returns every button to its released scale. Then, while the left mouse
	/// button is held, it enlarges whichever tagged button the pointer's ray hits, so a press shows
	/// only while the pointer stays over the button. The click fires on release, on whatever is
	/// under the pointer at that moment, so pressing one button and releasing over another triggers
	/// the second.
	/// </summary>
	private void ProcessSelection()
	{
		// Change scales of all buttons on release
		ScaleButton(PlayButton, false);
		ScaleButton(SettingsButton, false);
		ScaleButton(PlusButton, false);
		ScaleButton(ExitButton, false);
		ScaleButton(SoundButton, false);
		ScaleButton(MusicButton, false);
		ScaleButton(LanguageButton, false);
		ScaleButton(ResetButton, false);
		ScaleButton(AboutButton, false);
		ScaleButton(YesButton, false);
		ScaleButton(NoButton, false);
		
		// Check buttons
		if (Input.GetMouseButton(0))
		{
			// Casts a ray from the main camera through the pointer, limited to 20 units. Objects
			// deactivated by SetButtonsVisible are not hit, which is how the dialog keeps the menu
			// buttons behind it from reacting.
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 
			                    20f))
			{
				// Tags are compared ignoring case; the first matching tag wins, and a hit on an
				// untagged or unlisted object does nothing.
				if (hit.transform.tag.Equals("Play button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(PlayButton, true);
				}
				else if (hit.transform.tag.Equals("Settings button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(SettingsButton, true);
				}	
				else if (hit.transform.tag.Equals("Plus button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(PlusButton, true);
				}	
				else if (hit.transform.tag.Equals("About button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(AboutButton, true);
				}				
				else if (hit.transform.tag.Equals("Exit button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(ExitButton, true);
				}	
				else if (hit.transform.tag.Equals("Sound button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(SoundButton, true);
				}	
				else if (hit.transform.tag.Equals("Music button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(MusicButton, true);
				}
				else if (hit.transform.tag.Equals("Language button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(LanguageButton, true);
				}	
				else if (hit.transform.tag.Equals("Reset button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(ResetButton, true);				
				}	
				else if (hit.transform.tag.Equals("Yes button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(YesButton, true);
				}	
				else if (hit.transform.tag.Equals("No button", System.StringComparison.OrdinalIgnoreCase))
				{
					ScaleButton(NoButton, true);
				}	
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{ 
			// Release is checked only on frames when the button is not held, and the same kind of
			// tag chain routes to the click handlers. Here the Facebook and Twitter tags are
			// handled as well.
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 
			                    20f))
			{
				if (hit.transform.tag.Equals("Play button", System.StringComparison.OrdinalIgnoreCase))
				{
					PlayButtonClick();
				}
				else if (hit.transform.tag.Equals("Settings button", System.StringComparison.OrdinalIgnoreCase))
				{
					SettingsButtonClick();
				}	
				else if (hit.transform.tag.Equals("Plus button", System.StringComparison.OrdinalIgnoreCase))
				{
					PlusButtonClick();
				}	
				else if (hit.transform.tag.Equals("About button", System.StringComparison.OrdinalIgnoreCase))
				{
					AboutButtonClick();
				}				
				else if (hit.transform.tag.Equals("Exit button", System.StringComparison.OrdinalIgnoreCase))
				{
					ExitButtonClick();
				}	
				else if (hit.transform.tag.Equals("Facebook button", System.StringComparison.OrdinalIgnoreCase))
				{
					FacebookButtonClick();
				}	
				else if (hit.transform.tag.Equals("Twitter button", System.StringComparison.OrdinalIgnoreCase))
				{
					TwitterButtonClick();
				}	
				else if (hit.transform.tag.Equals("Sound button", System.StringComparison.OrdinalIgnoreCase))
				{
					SoundButtonClick();
				}	
				else if (hit.transform.tag.Equals("Music button", System.StringComparison.OrdinalIgnoreCase))
				{
					MusicButtonClick();
				}
				else if (hit.transform.tag.Equals("Language button", System.StringComparison.OrdinalIgnoreCase))
				{
					LanguageButtonClick();
				}	
				else if (hit.transform.tag.Equals("Reset button", System.StringComparison.OrdinalIgnoreCase))
				{
					ResetButtonClick();				
				}	
				else if (hit.transform.tag.Equals("Yes button", System.StringComparison.OrdinalIgnoreCase))
				{
					YesButtonClick();
				}	
				else if (hit.transform.tag.Equals("No button", System.StringComparison.OrdinalIgnoreCase))
				{
					NoButtonClick();
				}	
			}
		}

		// Back click 
		if (Application.platform == RuntimePlatform.Android)
		{
			// The Android back key arrives as KeyCode.Escape. In a dialog it acts as No, and when
			// idle it opens the exit dialog; during a slide it is ignored because this method does
			// not run then.
			if (Input.GetKeyDown(KeyCode.Escape))
			{ 
				if (menuState == MenuState.YesNoExitDialog || menuState == MenuState.YesNoResetPregressDialog)
				{
					NoButtonClick();
				}
				else if (menuState == MenuState.InScreen)
				{
					ExitButtonClick();
				}
			}
		}
	} // End of ProcessSelection

	/// <summary>
	/// Moves the buttons of the current state one frame's step toward their targets, clamping at
	/// the target, and changes menuState once every button has arrived. Upward moves compare with
	/// &gt;= and downward moves with &lt;=, so a button that starts past its target snaps to it.
	/// The main row and every slide-out move their buttons together, while the settings column and
	/// the social pair slide in one button at a time.
	/// </summary>
	private void UpdateGuiItems()
	{
		float dh = 0.0f;		
		if (menuState == MenuState.MainButtonsMovingIn)
		{
			// Stays true only if every button in the group reached its in position this frame.
			bool isPositionedIn = true;
			
			// Play button
			dh = playButtonSpeed * GuiSpeed * Time.deltaTime;
			// Example: with a speed of 590, a GuiSpeed of 2 and a 0.016 second frame, the button
			// rises 590 * 2 * 0.016 = 18.88 units.
			Vector3 vec = PlayButton.transform.position;
			vec.y += dh;
			if (vec.y >= playButtonPositionIn.y) 
			{
				vec.y = playButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			PlayButton.transform.position = vec;
			
			// Settings button
			dh = settingsButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = SettingsButton.transform.position;
			vec.y += dh;
			if (vec.y >= settingsButtonPositionIn.y) 
			{
				vec.y = settingsButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			SettingsButton.transform.position = vec;
			
			// Plus button
			dh = plusButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = PlusButton.transform.position;
			vec.y += dh;
			if (vec.y >= plusButtonPositionIn.y) 
			{
				vec.y = plusButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			PlusButton.transform.position = vec;
			
			// Exit button
			dh = exitButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = ExitButton.transform.position;
			vec.y += dh;
			if (vec.y >= exitButtonPositionIn.y) 
			{
				vec.y = exitButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			ExitButton.transform.position = vec;		

			// Only when all four buttons are in place does input start, through the InScreen
			// state.
			if (isPositionedIn)
			{
				menuState = MenuState.InScreen;
			}
		}
		else if (menuState == MenuState.MainButtonsMovingOut)
		{
			bool isPositionedOut = true;

			// Play button
			dh = playButtonSpeed * GuiSpeed * Time.deltaTime;
			Vector3 vec = PlayButton.transform.position;
			vec.y -= dh;
			if (vec.y <= playButtonPositionOut.y) 
			{
				vec.y = playButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			PlayButton.transform.position = vec;

			// Settings button
			dh = settingsButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = SettingsButton.transform.position;
			vec.y -= dh;
			if (vec.y <= settingsButtonPositionOut.y) 
			{
				vec.y = settingsButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			SettingsButton.transform.position = vec;

			// Plus button
			dh = plusButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = PlusButton.transform.position;
			vec.y -= dh;
			if (vec.y <= plusButtonPositionOut.y) 
			{
				vec.y = plusButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			PlusButton.transform.position = vec;
			
			// Exit button
			dh = exitButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = ExitButton.transform.position;
			vec.y -= dh;
			if (vec.y <= exitButtonPositionOut.y) 
			{
				vec.y = exitButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			ExitButton.transform.position = vec;					

			// Once the row is off screen, the menu enters OutScreen, which also deactivates the
			// main buttons and title. It then loads the LevelsScreen scene if Play was clicked, or
			// else the AboutScreen scene if About was clicked; with neither flag set it stays in
			// OutScreen.
			if (isPositionedOut)
			{
				menuState = MenuState.OutScreen;

				if (allowPlaying)
				{
					Application.LoadLevel("LevelsScreen");
				}
				else if (allowAbout)
				{
					Application.LoadLevel("AboutScreen");
				}
			}
		}
		else if (menuState == MenuState.SettingsButtonsMovingIn)
		{
			// Each column button starts only after the one before it has arrived, in the order
			// sound, music, language, reset, about; returning early keeps the later buttons still.
			// Since each trip takes about 1 / GuiSpeed seconds, the whole column takes five times
			// that.
			bool isPositionedIn = true;
			
			// Sound button
			dh = soundButtonSpeed * GuiSpeed * Time.deltaTime;
			Vector3 vec = SoundButton.transform.position;
			vec.y += dh;
			if (vec.y >= soundButtonPositionIn.y) 
			{
				vec.y = soundButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			SoundButton.transform.position = vec;
			
			if (!isPositionedIn)
			{
				return;
			}
			
			// Music button
			dh = musicButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = MusicButton.transform.position;
			vec.y += dh;
			if (vec.y >= musicButtonPositionIn.y) 
			{
				vec.y = musicButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			MusicButton.transform.position = vec;
			
			if (!isPositionedIn)
			{
				return;
			}
			
			// Language button
			dh = languageButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = LanguageButton.transform.position;
			vec.y += dh;
			if (vec.y >= languageButtonPositionIn.y) 
			{
				vec.y = languageButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			LanguageButton.transform.position = vec;
			
			if (!isPositionedIn)
			{
				return;
			}
			
			// Reset button
			dh = resetButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = ResetButton.transform.position;
			vec.y += dh;
			if (vec.y >= resetButtonPositionIn.y) 
			{
				vec.y = resetButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			ResetButton.transform.position = vec;

			if (!isPositionedIn)
			{
				return;
			}

			// About button
			dh = aboutButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = AboutButton.transform.position;
			vec.y += dh;
			if (vec.y >= aboutButtonPositionIn.y) 
			{
				vec.y = aboutButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			AboutButton.transform.position = vec;
			
			if (!isPositionedIn)
			{
				return;
			}
			
			if (isPositionedIn)
			{
				menuState = MenuState.InScreen;
			}
		}
		else if (menuState == MenuState.SettingsButtonsMovingOut)
		{
			// All five column buttons slide back to the settings button's position at once. When
			// they arrive, the menu returns to InScreen rather than to a separate closed state,
			// since settingsButtonsVisible already records that the column is closed.
			bool isPositionedOut = true;
			
			// Sound button
			dh = soundButtonSpeed * GuiSpeed * Time.deltaTime;
			Vector3 vec = SoundButton.transform.position;
			vec.y -= dh;
			if (vec.y <= soundButtonPositionOut.y) 
			{
				vec.y = soundButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			SoundButton.transform.position = vec;

			// Music button
			dh = musicButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = MusicButton.transform.position;
			vec.y -= dh;
			if (vec.y <= musicButtonPositionOut.y) 
			{
				vec.y = musicButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			MusicButton.transform.position = vec;

			// Language button
			dh = languageButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = LanguageButton.transform.position;
			vec.y -= dh;
			if (vec.y <= languageButtonPositionOut.y) 
			{
				vec.y = languageButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			LanguageButton.transform.position = vec;

			// Reset button
			dh = resetButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = ResetButton.transform.position;
			vec.y -= dh;
			if (vec.y <= resetButtonPositionOut.y) 
			{
				vec.y = resetButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			ResetButton.transform.position = vec;
			
			// About button
			dh = aboutButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = AboutButton.transform.position;
			vec.y -= dh;
			if (vec.y <= aboutButtonPositionOut.y) 
			{
				vec.y = aboutButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			AboutButton.transform.position = vec;
			
			if (isPositionedOut)
			{
				menuState = MenuState.InScreen;
			}
		}
		else if (menuState == MenuState.SocialButtonsMovingIn)
		{
			// Facebook rises first, and Twitter starts only after it arrives, as with the settings
			// column.
			bool isPositionedIn = true;
			
			// Facebook button
			dh = facebookButtonSpeed * GuiSpeed * Time.deltaTime;
			Vector3 vec = FacebookButton.transform.position;
			vec.y += dh;
			if (vec.y >= facebookButtonPositionIn.y) 
			{
				vec.y = facebookButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			FacebookButton.transform.position = vec;
			
			if (!isPositionedIn)
			{
				return;
			}
			
			// Twitter button
			dh = twitterButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = TwitterButton.transform.position;
			vec.y += dh;
			if (vec.y >= twitterButtonPositionIn.y) 
			{
				vec.y = twitterButtonPositionIn.y;
			}
			else 
			{
				isPositionedIn = false;
			}
			TwitterButton.transform.position = vec;
			
			if (!isPositionedIn)
			{
				return;
			}
			
			if (isPositionedIn)
			{
				menuState = MenuState.InScreen;
			}
		}
		else if (menuState == MenuState.SocialButtonsMovingOut)
		{
			// Both social buttons drop back to the plus button's position together.
			bool isPositionedOut = true;
			
			// Facebook button
			dh = facebookButtonSpeed * GuiSpeed * Time.deltaTime;
			Vector3 vec = FacebookButton.transform.position;
			vec.y -= dh;
			if (vec.y <= facebookButtonPositionOut.y) 
			{
				vec.y = facebookButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			FacebookButton.transform.position = vec;
			
			// Twitter button
			dh = twitterButtonSpeed * GuiSpeed * Time.deltaTime;
			vec = TwitterButton.transform.position;
			vec.y -= dh;
			if (vec.y <= twitterButtonPositionOut.y) 
			{
				vec.y = twitterButtonPositionOut.y;
			}
			else 
			{
				isPositionedOut = false;
			}
			TwitterButton.transform.position = vec;
			
			if (isPositionedOut)
			{
				menuState = MenuState.InScreen;
			}
		}
	} // End of UpdateGuiItems

	/// <summary>
	/// Sets LevelManager.Instance.CurrentLayerNumber to 0 and starts the main row sliding out;
	/// allowPlaying makes UpdateGuiItems load LevelsScreen when the slide ends.
	/// </summary>
	private void PlayButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	
		LevelManager.Instance.CurrentLayerNumber = 0;
		allowPlaying = true;
		menuState = MenuState.MainButtonsMovingOut;
	}

	/// <summary>
	/// Each click flips the column between open and closed. Clicks are only read in InScreen, so a
	/// slide is never reversed midway.
	/// </summary>
	private void SettingsButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	

		settingsButtonsVisible = !settingsButtonsVisible;
		menuState = settingsButtonsVisible 
			? MenuState.SettingsButtonsMovingIn : MenuState.SettingsButtonsMovingOut;
	}
	
	/// <summary>
	/// The plus icon is refreshed at once, before the social pair finishes moving.
	/// </summary>
	private void PlusButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	
		
		socialButtonsVisible = !socialButtonsVisible;
		menuState = socialButtonsVisible
			? MenuState.SocialButtonsMovingIn : MenuState.SocialButtonsMovingOut;
		
		SetUpPlusUVs();
	}
	
	/// <summary>
	/// Opens the exit confirmation. SetButtonsVisible then hides the main row and shows the yes and
	/// no buttons in the same frame.
	/// </summary>
	private void ExitButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	

		menuState = MenuState.YesNoExitDialog;
	}

	/// <summary>
	/// Flips the sound setting, saves it through Serialize and redraws the icon to match.
	/// </summary>
	private void SoundButtonClick()
	{
		SettingsManager.Instance.IsSoundsOn = !SettingsManager.Instance.IsSoundsOn;
		AudioManager.Instance.PlayButtonClickSound();	
		SettingsManager.Instance.Serialize();

		SetUpSoundUVs();
	}

	/// <summary>
	/// Advances musicButtonState through 0, 1, 2 and back to 0, writes IsMusicOn and MusicStyle to
	/// match, and saves them. It then starts or stops the background music and refreshes the icon.
	/// Example: from state 2 the counter becomes 3 and wraps to 0, so music turns off and
	/// StopBackgroundMusic is called.
	/// </summary>
	private void MusicButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	

		musicButtonState++;
		if (musicButtonState > 2)
		{
			musicButtonState = 0;
		}

		if (musicButtonState == 0)
		{
			SettingsManager.Instance.IsMusicOn = false;
		}
		else 
		{
			SettingsManager.Instance.IsMusicOn = true;
			if (musicButtonState == 1)
			{
				SettingsManager.Instance.MusicStyle = 1;
			}
			else if (musicButtonState == 2)
			{
				SettingsManager.Instance.MusicStyle = 2;
			}
		}
		
		SettingsManager.Instance.Serialize();

		if (SettingsManager.Instance.IsMusicOn)
		{
			AudioManager.Instance.PlayBackgroundMusic();
		}
		else
		{
			AudioManager.Instance.StopBackgroundMusic();
		}

		SetUpMusicUVs();
	}
	
	/// <summary>
	/// Any language other than English switches to English, and English switches to Russian. The
	/// choice is saved, then the warning texture and the language icon are reloaded.
	/// </summary>
	private void LanguageButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	
		SettingsManager.Instance.Language = SettingsManager.Instance.Language != Language.En 
			? Language.En : Language.Ru;
		SettingsManager.Instance.Serialize();

		SetUpLanguageTextures();
		SetUpLanguageUVs();
	}

	/// <summary>
	/// Only opens the reset confirmation; progress is cleared later, and only if Yes is clicked.
	/// </summary>
	private void ResetButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	

		menuState = MenuState.YesNoResetPregressDialog;
		SetButtonsVisible();
	}
	
	/// <summary>
	/// Works like Play, but the slide-out ends by loading AboutScreen.
	/// </summary>
	private void AboutButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	
		allowAbout = true;
		menuState = MenuState.MainButtonsMovingOut;
	}

	/// <summary>
	/// Only plays the click sound.
	/// </summary>
	private void FacebookButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	
	}
	
	/// <summary>
	/// Hands a fixed web address to the platform through Application.OpenURL.
	/// </summary>
	private void TwitterButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();
		Application.OpenURL("https://twitter.com/@SampleStudio");
	}

	/// <summary>
	/// The result depends on which dialog is open. Yes on exit enters OutScreen, which hides every
	/// menu button, and asks the application to quit; Application.Quit has no effect in the editor.
	/// Yes on reset clears progress through LevelManager.Instance.ResetProgress and returns to the
	/// idle menu.
	/// </summary>
	private void YesButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	

		if (menuState == MenuState.YesNoExitDialog)
		{
			menuState = MenuState.OutScreen;
			Application.Quit();
		}
		else if (menuState == MenuState.YesNoResetPregressDialog)
		{
			menuState = MenuState.InScreen;
			LevelManager.Instance.ResetProgress();
		}

		SetButtonsVisible();
	}
	
	/// <summary>
	/// Closes either dialog without acting and returns to the idle menu; the Android back key also
	/// lands here.
	/// </summary>
	private void NoButtonClick()
	{
		AudioManager.Instance.PlayButtonClickSound();	

		menuState = MenuState.InScreen;		
		SetButtonsVisible();
	}

	/// <summary>
	/// Decides which objects are active from menuState alone. The main row is active except in the
	/// dialogs and OutScreen, and the title is also hidden while the row slides out. The column and
	/// social buttons are active only in InScreen and the four settings and social slide states;
	/// when closed they still sit stacked at their parent button's position.
	/// </summary>
	private void SetButtonsVisible()
	{

		bool isVisible = menuState != MenuState.YesNoResetPregressDialog 
			&& menuState != MenuState.YesNoExitDialog && menuState != MenuState.OutScreen;
		PlayButton.gameObject.SetActive(isVisible);
		SettingsButton.gameObject.SetActive(isVisible);
		PlusButton.gameObject.SetActive(isVisible);
		ExitButton.gameObject.SetActive(isVisible);
		Title.gameObject.SetActive(isVisible && menuState != MenuState.MainButtonsMovingOut);
		
		isVisible = menuState != MenuState.MainButtonsMovingIn && menuState != MenuState.MainButtonsMovingOut
			&& menuState != MenuState.YesNoResetPregressDialog && menuState != MenuState.YesNoExitDialog
				&& menuState != MenuState.OutScreen;
		SoundButton.gameObject.SetActive(isVisible);
		MusicButton.gameObject.SetActive(isVisible);
		LanguageButton.gameObject.SetActive(isVisible);
		ResetButton.gameObject.SetActive(isVisible);
		AboutButton.gameObject.SetActive(isVisible);
		
		isVisible = menuState != MenuState.MainButtonsMovingIn && menuState != MenuState.MainButtonsMovingOut
			&& menuState != MenuState.YesNoResetPregressDialog && menuState != MenuState.YesNoExitDialog
				&& menuState != MenuState.OutScreen;
		FacebookButton.gameObject.SetActive(isVisible);
		TwitterButton.gameObject.SetActive(isVisible);
		
		// Each warning message appears only in its own dialog, while the yes and no buttons serve
		// both.
		ResetWarningMessage.gameObject.SetActive(menuState == MenuState.YesNoResetPregressDialog);
		ExitWarningMessage.gameObject.SetActive(menuState == MenuState.YesNoExitDialog);
		
		YesButton.gameObject.SetActive(menuState == MenuState.YesNoResetPregressDialog 
		                               || menuState == MenuState.YesNoExitDialog);
		NoButton.gameObject.SetActive(menuState == MenuState.YesNoResetPregressDialog 
		                              || menuState == MenuState.YesNoExitDialog);
	}
}
