/*
 * Maps one row of the valves_refs SQLite table through sqlite-net attributes, with camelCase JSON
 * names for the UI. Path is the primary key. The three id columns are indexed because the
 * handler's option queries and GetData filter on them. The three cap values are rounded on every
 * assignment.
 */
using RALNEZOInstaller.Mobile.Core.Models.UI;
using Newtonsoft.Json;
using SQLite;
using System;

namespace TelvoNix.LowGwp.Models {
  /// <summary>
  /// Keep TableName in step with the raw SQL in the HTTP handler, which
  /// names valves_refs directly.
  /// </summary>
  [Table(TableName)]
  public class LowGWPRow : UIChoiceModel {
    public const string TableName = "valves_refs";

    [PrimaryKey, JsonProperty("path")]
    public string Path { get; set; }

    /// <summary>
    /// Indexed because every option query after the first filters by ValveId.
    /// </summary>
    [Indexed, JsonProperty("valveId")]
    public string ValveId { get; set; }

    [Indexed, JsonProperty("oldRefId")]
    public string OldRefId { get; set; }

    [Indexed, JsonProperty("newRefId")]
    public string NewRefId { get; set; }

    [JsonProperty("valve")]
    public string Valve { get; set; }

    [JsonProperty("oldRef")]
    public string OldRef { get; set; }
    
    [JsonProperty("newRef")]
    public string NewRef { get; set; }

    [JsonProperty("tuning")]
    public double? Tuning { get; set; }

    /// <summary>
    /// MaxLength(1) limits this column to a single character, as it does for Medium, High and
    /// RecColor.
    /// </summary>
    [MaxLength(1), JsonProperty("low")]
    public string Low { get; set; }

    [MaxLength(1), JsonProperty("medium")]
    public string Medium { get; set; }

    [MaxLength(1), JsonProperty("high")]
    public string High { get; set; }

    /// <summary>
    /// The backing field holds only rounded values, because the setter is the only way to write it.
    /// </summary>
    private double? capLow;
    [JsonProperty("capLow")]
    public double? CapLow {
      get { return capLow; }
      set { capLow = RoundCapValues(value); }
    }
    private double? capMedium;
    [JsonProperty("capMedium")]
    public double? CapMedium {
      get { return capMedium; }
      set { capMedium = RoundCapValues(value); }
    }
    private double? capHigh;
    [JsonProperty("capHigh")]
    public double? CapHigh {
      get { return capHigh; }
      set { capHigh = RoundCapValues(value); }
    }

    [MaxLength(1), JsonProperty("recColor")]
    public string RecColor { get; set; }

    [JsonProperty("recText")]
    public string RecText { get; set; }

    [JsonProperty("deleted")]
    public bool? Deleted { get; set; }

    [JsonProperty("updated")]
    public DateTime? Updated { get; set; }

    [JsonProperty("oldRefrigerantClass")]
    public string OldRefrigerantClass { get; set; }

    [JsonProperty("newRefrigerantClass")]
    public string NewRefrigerantClass { get; set; }

    /// <summary>
    /// Null stays null. Any other value is rounded to three decimals, so 1.23456 is stored as
    /// 1.235.
    /// </summary>
    private double? RoundCapValues(double? val) {
      return val == null ? null : Math.Round(val.Value, 3);
    }
  }
}
