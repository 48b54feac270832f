/*
 * Enums for scenario commands, graphic objects, text paging, particles, render textures, alignment
 * and table format. No member sets an explicit value, so each member's int is its position
 * starting at 0, and reordering members changes their numbers.
 */
namespace Utage
{
    public enum AdvChangeLayerRepositionType : int
    {
        KeepGlobal, KeepLocal, ResetLocal
    }

    public enum AdvCommandWaitType : int
    {
        /// <summary>
        /// Default is 0 and SkippableOnWaitThread is 9.
        /// </summary>
        Default, PageWait, InputWait, Add, NoWait, Skippable, PageWaitSkippable, InputWaitSkippable, AddSkippable, SkippableOnWaitThread
    }

    public enum AdvErrorMsg : int
    {
        Import, NotLinkedScenarioLabel, RedefinitionScenarioLabel, NotFoundScnarioLabel, NotSettingSheet, UnknownTag, SoundType, BgLayerIsNotDefined, ReadLayerSaveData, ElseIf, Else, EndIf, CommandParseNull, NotScenarioLabel, NotFoundTweenGameObject, UpdateSceneLabel, EndSceneGallery, ChacacterCountOnImport
    }

    public enum AdvGraphicObjectPivotType : int
    {
        SpritePos, SpritePosLocal, SpritePosNoSize, WorldSpace, Direct
    }

    public enum AdvGraphicObjectType : int
    {
        Bg, Character, Sprite
    }

    public enum AdvPageControllerType : int
    {
        InputBrPage, KeepText, Next, Input, Br, InputBr, BrPage
    }

    public enum AdvParticleStopType : int
    {
        Default, Clear, StopEmitting
    }

    public enum AdvRenderTextureMode : int
    {
        None, Image, DefaultShader, Cusotm
    }

    public enum Alignment : int
    {
        /// <summary>
        /// Center is 0 and None, the last member, is 10.
        /// </summary>
        Center, TopLeft, TopCenter, TopRight, LeftCenter, RightCenter, BottomLeft, BottomCenter, BottomRight, Custom, None
    }

    public enum CsvType : int
    {
        /// <summary>
        /// Csv is 0 and Tsv is 1.
        /// </summary>
        Csv, Tsv
    }
}
