/// <summary>
/// Gathers string constants in one place: GameObject tag names, and sound asset paths for
/// background music, character actions, props and traps. Callers refer to a tag or a sound by
/// constant name rather than by a string literal. Some character paths are built from a folder
/// prefix constant and the rest are spelled out in full, so moving a sound folder means editing
/// both kinds.
/// </summary>
public class TagMessager
{
    // Tag of GameObject
    public const string TAG_Player = "Player";
    /// <summary>
    /// Code that compares a GameObject tag with one of these values needs an exact match, including
    /// case, with a tag name defined in the Unity project.
    /// </summary>
    public const string TAG_Doubi = "Doubi";
    public const string TAG_Hercules = "Hercules";
    public const string TAG_Traps = "Traps";
    public const string TAG_BackView = "BackView";
    public const string TAG_FrontView = "FrontView";
    public const string TAG_Star = "Star";
    public const string TAG_PropBubble = "PropBubble";
    public const string TAG_SoundPlayer = "SoundPlayer";

    // BGM
    public const string Path_Snd_BGM_Forest = "Sound/_sound/SYSTEM_BGM_Forest";
    /// <summary>
    /// Like the path above, these music paths have no file extension and start at the Sound folder,
    /// so they name assets relative to wherever the loading code resolves them.
    /// </summary>
    public const string Path_Snd_BGM_Ice = "Sound/_sound/SYSTEM_BGM_Ice";
    public const string Path_Snd_BGM_Castle = "Sound/_sound/SYSTEM_BGM_Castle";
    public const string Path_Snd_BGM_MainMenu = "Sound/_sound/UI_BGM_PropHouse";


    // Character
    public const string Path_Snd_Character = "Sound/Character/";
    /// <summary>
    /// Each path is a const built from Path_Snd_Character, so changing that prefix moves every path
    /// in this group. For example, this one becomes "Sound/Character/CHARA_JumpUp".
    /// </summary>
    public const string Path_Snd_Character_JumpUp = Path_Snd_Character + "CHARA_JumpUp";
    public const string Path_Snd_Character_Run = Path_Snd_Character + "CHARA_Run1";
    public const string Path_Snd_Character_Laugh = Path_Snd_Character + "CHARA_Laugh";
    public const string Path_Snd_Character_TouchGround = Path_Snd_Character + "CHARA_TouchGround";
    public const string Path_Snd_Character_TouchTrap_Susan = Path_Snd_Character + "CHARA_TouchTrap";
    public const string Path_Snd_Character_TouchTrap_IdeaMore = Path_Snd_Character + "CHARA_TouchTrap_IdeaMore";
    public const string Path_Snd_Character_TouchTrap_Prince = Path_Snd_Character + "CHARA_TouchTrap_Prince";
    public const string Path_Snd_Character_TouchTrap_SnowWhite = Path_Snd_Character + "CHARA_TouchTrap_SnowWhite";

    /// <summary>
    /// Double-jump sounds come in one variant per character, named with the same character suffixes
    /// as the trap sounds above.
    /// </summary>
    public const string Path_Snd_Character_JumpUpDouble_Susan = Path_Snd_Character + "CHARA_DoubleJump_Susan";
    public const string Path_Snd_Character_JumpUpDouble_IdeaMore = Path_Snd_Character + "CHARA_DoubleJump_IdeaMore";
    public const string Path_Snd_Character_JumpUpDouble_Prince = Path_Snd_Character + "CHARA_DoubleJump_Prince";
    public const string Path_Snd_Character_JumpUpDouble_SnowWhite = Path_Snd_Character + "CHARA_DoubleJump_SnowWhite";
    
    /// <summary>
    /// These selection sounds repeat the folder as a literal instead of using Path_Snd_Character,
    /// so a change to that prefix does not reach them.
    /// </summary>
    public const string Path_Snd_Character_Choose_Susan = "Sound/Character/Choose_Susan_01";
    public const string Path_Snd_Character_Choose_IdeaMore = "Sound/Character/Choose_IdeaMore_00";
    public const string Path_Snd_Character_Choose_SnowWhite = "Sound/Character/Choose_SnowWhite_00";
    public const string Path_Snd_Character_Choose_Prince = "Sound/Character/Choose_Prince_00";
    
    // Prop
    public const string Path_Snd_Prop = "Sound/Prop/";
    
    /// <summary>
    /// Prop paths are full literals and do not use the Path_Snd_Prop prefix, so each one must be
    /// edited on its own if the folder moves.
    /// </summary>
    public const string Path_Snd_Prop_UseProp = "Sound/Prop/Prop_UseProp";
    public const string Path_Snd_Prop_DoubleStar = "Sound/Prop/PROP_DoubleStar";
    public const string Path_Snd_Prop_Shoes = "Sound/Prop/PROP_Shoes";
    public const string Path_Snd_Prop_Telescope = "Sound/Prop/PROP_Telescope";
    public const string Path_Snd_Prop_Glove = "Sound/Prop/PROP_Glove";
    public const string Path_Snd_Prop_IceBoll = "Sound/Prop/PROP_IceBoll";
    public const string Path_Snd_Prop_Lightning = "Sound/Prop/PROP_Lightning";
    public const string Path_Snd_Prop_Bone = "Sound/Prop/SPROP_Bone";
    public const string Path_Snd_Prop_Hat = "Sound/Prop/PROP_Hat";
    public const string Path_Snd_Prop_Bubble = "Sound/Prop/PROP_Bubble";

    /// <summary>
    /// Both pet-call sounds, this one and the one for Dobby below, live in the Prop folder but have
    /// file names that start with Choose_, the same pattern as the character selection sounds.
    /// </summary>
    public const string Path_Snd_Prop_HerculesCall = "Sound/Prop/Choose_Hercules_00";
    public const string Path_Snd_Prop_HerculesAttack = "Sound/Prop/PROP_HerculesAttack";
    public const string Path_Snd_PROP_HerculesHurt = "Sound/Prop/PROP_HerculesHurt";

    public const string Path_Snd_PROP_DobbyCall = "Sound/Prop/Choose_Luoba_00";
    public const string Path_Snd_PROP_DobbyRun = "Sound/Prop/PROP_DobbyRun";
    public const string Path_Snd_PROP_DobbyHurt = "Sound/Prop/PROP_DobbyHurt";

    public const string Path_Snd_PROP_GetStart = "Sound/Prop/PROP_GetStar";
    
    // Trap
    public const string Path_Snd_Trap = "Sound/Trap/";
    /// <summary>
    /// Trap paths are also full literals that do not use the Path_Snd_Trap prefix above.
    /// </summary>
    public const string Path_Snd_Trap_FallTree = "Sound/Trap/TRAP_FallTree";
    public const string Path_Snd_Trap_Thoms = "Sound/Trap/TRAP_Thoms";
    public const string Path_Snd_Trap_TreeBlight = "Sound/Trap/TRAP_TreeBlight";
    public const string Path_Snd_Trap_Riprap = "Sound/Trap/TRAP_Riprap";
    public const string Path_Snd_Trap_Shrub = "Sound/Trap/TRAP_Shrub";
    public const string Path_Snd_Trap_HugeRock = "Sound/Trap/TRAP_HugeRock";
    public const string Path_Snd_Trap_Rattan = "Sound/Trap/TRAP_Rattan";
    public const string Path_Snd_Trap_SpiderWeb = "Sound/Trap/TRAP_SpiderWeb";
    public const string Path_Snd_Trap_TouchScreen = "Sound/Trap/TRAP_TouchScreen";
}
