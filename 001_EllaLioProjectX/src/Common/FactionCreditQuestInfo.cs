/*
 * Pairs a quest config id with an integer parameter list, which starts empty rather than null.
 */
using System;
using System.Collections.Generic;
namespace EllaLio.ProjectX.Common {

  [Serializable]
  public class FactionCreditQuestInfo {
    public int m_configId;
    public List<int> m_params;

    public FactionCreditQuestInfo() {
      m_params = new List<int>();
    }

  }

}
