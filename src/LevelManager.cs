/*
 * Holds level-related state for a Unity class: a dynamically typed array, a static current-level
 * number shared by every instance, and 110 untyped slots named level0 through level109. Only
 * fields are declared, with no initializers, so each slot and the array start null and nowLevel
 * starts at zero until something assigns them.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public partial class LevelManager
{
    /// <summary>
    /// UnityScript's Array grows on demand and holds values of any type, so reads need casts.
    /// Because it is private and has no SerializeField attribute, Unity's serializer does not store
    /// it even though the class is marked Serializable.
    /// </summary>
    private UnityScript.Lang.Array levels;

    /// <summary>
    /// Static, so one value is shared by all instances for the whole run rather than kept per
    /// object. NonSerialized keeps it out of serialization, and it reads 0 before any assignment.
    /// </summary>
    [NonSerialized]
    public static int nowLevel;

    /// <summary>
    /// Private and typed as object, so Unity's serializer stores none of these slots. Each one
    /// holds whatever is assigned to it and reads null before that.
    /// </summary>
    private object level0;

    private object level1;

    private object level2;

    private object level3;

    private object level4;

    private object level5;

    private object level6;

    private object level7;

    private object level8;

    private object level9;

    private object level10;

    private object level11;

    private object level12;

    private object level13;

    private object level14;

    private object level15;

    private object level16;

    private object level17;

    private object level18;

    private object level19;

    private object level20;

    private object level21;

    private object level22;

    private object level23;

    private object level24;

    private object level25;

    private object level26;

    private object level27;

    private object level28;

    private object level29;

    private object level30;

    private object level31;

    private object level32;

    private object level33;

    private object level34;

    private object level35;

    private object level36;

    private object level37;

    private object level38;

    private object level39;

    private object level40;

    private object level41;

    private object level42;

    private object level43;

    private object level44;

    private object level45;

    private object level46;

    private object level47;

    private object level48;

    private object level49;

    private object level50;

    private object level51;

    private object level52;

    private object level53;

    private object level54;

    private object level55;

    private object level56;

    private object level57;

    private object level58;

    private object level59;

    private object level60;

    private object level61;

    private object level62;

    private object level63;

    private object level64;

    private object level65;

    private object level66;

    private object level67;

    private object level68;

    private object level69;

    private object level70;

    private object level71;

    private object level72;

    private object level73;

    private object level74;

    private object level75;

    private object level76;

    private object level77;

    private object level78;

    private object level79;

    private object level80;

    private object level81;

    private object level82;

    private object level83;

    private object level84;

    private object level85;

    private object level86;

    private object level87;

    private object level88;

    private object level89;

    private object level90;

    private object level91;

    private object level92;

    private object level93;

    private object level94;

    private object level95;

    private object level96;

    private object level97;

    private object level98;

    private object level99;

    private object level100;

    private object level101;

    private object level102;

    private object level103;

    private object level104;

    private object level105;

    private object level106;

    private object level107;

    private object level108;

    /// <summary>
    /// This is the last of the 110 slots, level0 through level109, and no field exists for any
    /// number above 109.
    /// </summary>
    private object level109;
}
