/*
 * Logo value compared by its layer id and color rather than by reference.
 */
using System;

namespace EllaLio.ProjectX.Common {

  [Serializable]
  public class AllianceLogoInfo {

    public int LayerId;
    public int LayerColor;

    public AllianceLogoInfo() {
    }

    /// <summary>
    /// Returns false for null or for any input that is not an AllianceLogoInfo.
    /// </summary>
    public override bool Equals(Object input) {
      var msg = input as AllianceLogoInfo;
      if (msg == null) {
        return false;
      }
      return this.LayerId == msg.LayerId
        && this.LayerColor == msg.LayerColor;
    }

    protected bool Equals(AllianceLogoInfo other) {
      return LayerId == other.LayerId && LayerColor == other.LayerColor;
    }

    public override int GetHashCode() {
      // Multiplication binds before XOR, so LayerId 2 and LayerColor 5 give 794 ^ 5 = 799.
      return LayerId * 397 ^ LayerColor;
    }

  }

}
