// ReSharper disable InconsistentNaming
public enum BokehStyle { Butterfly, Circle, Cross, Crown, Heart, Hexagon, Music, Ring, Square, Star, Vintage, YJang, RadioActive, OFF };
/// <summary>
/// Values number from zero in declaration order, so inserting a member renumbers every later one,
/// OFF included.
/// </summary>
public enum CameraMove { Auto, Swipe, Orbit, Paralax, OFF };
public enum DustStyle { Bubbles, Circles, Stars, OFF };
/// <summary>
/// EnergyType and MorpheusShape have no OFF member.
/// </summary>
public enum EnergyType { DreamCatcher, MindFusion, Ultron, PureMatter, Morpheus, HolyInk, HaloRing, TwoSouls, GravityGate, Galaxy, LiquidFlow, Aurora, RingFight };
public enum FlareEffect { BloomOptimized, Bloom, BloomAndFlares, Contrast, OFF };
public enum MorpheusShape { Sphere, Heart, Star };
