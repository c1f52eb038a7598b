/// <summary>
/// Steps of the scored driving sequence, None first; TramController checks for Seitenstrasse1.
/// </summary>
public enum ScoreEventSequenceType
{
    None,
    Start,
    ErsteAmpel,
    Seitenstrasse1,
    Seitenstrasse2,
    Seitenstrasse3,
    Kreuzung1,
    Kreuzung2,
    Seitenstrasse4,
    Kreisvortritt,
    Seitenstrasse5,
    ZweiteAmpel,
    Parkieren,
}
