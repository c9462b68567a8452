/*
 * Hero values, which JSON reads and writes by name; Invalid is 0, the default of an unset value.
 */
using System.Text.Json.Serialization;

namespace MineZo.Shared.Models;

[JsonConverter(typeof(JsonStringEnumConverter))]
public enum BazaarHero
{
    Invalid,
    Common,
    Pygmalien,
    Vanessa,
    Stelle,
    Jules,
    Dooley,
    Mak,
    Hero7,
    Neutral,
    Count,
}
