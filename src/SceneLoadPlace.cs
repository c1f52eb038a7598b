/// <summary>
/// Places a scene can be loaded at; values count up from 0 in declaration order, so inserting a
/// member shifts every later value.
/// </summary>
public enum SceneLoadPlace
{
    FIRST_CROSSROAD,
    STOP_SIGN,
    ROUNDABOUT,
    LAST_CROSSROAD,

    CROSSROAD_H1V1,
    CROSSROAD_H1V6,
    CROSSROAD_H3V3_01,
    CROSSROAD_H2V3_01,
    ROAD_V3,
    ROAD_H3,
    CROSSROAD_H3V3_02,
    H2V3_TO_H3V3,
    CROSSROAD_H2V3_02,

    RathausSquare,
    CROSSROAD_H4V2,
    CROSSROAD_H3V5,
    CROSSROAD_H3V6,
    ROAD_H4,
    CROSSROAD_H4V5,
    CROSSROAD_H4V3,
    ROAD_H2,
    CROSSROAD_H1V2_01,
    CROSSROAD_H3V3_03,
    H2V2_TO_H4V2,

    H4V3_TO_H4V5,
    H4V5_TO_H3V5,
    H3V5_TO_H2V5,
    H2V5_TO_H2V3,
    H3V3_TO_H3V5,
    CROSSROAD_H5V1,
    H3V5_TO_H3V3,
    H4V3_TO_H3V3,
    H3V3_TO_H4V3,
    H3V3_TO_H2V3,

    /// <summary>
    /// NONE is pinned to 999 so it stays clear of the sequential values above.
    /// </summary>
    NONE = 999
}
