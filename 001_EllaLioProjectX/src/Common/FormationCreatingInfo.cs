/*
 * Value type describing how a fleet formation is laid out relative to its leader ship. A static
 * constructor fills Default, and four factory methods build the default-type, ellipsoid,
 * wild-goose and square-matrix variants, each setting only its own fields. Any field a factory
 * leaves out stays at zero or false, not at Default's value.
 */
using System;

namespace EllaLio.ProjectX.Common {
	[Serializable]
	public struct FormationCreatingInfo {
		public bool m_isFormationFlipped;
		public double m_ratioFromSphereRadiusToLeaderShipSize;
	    public double m_formationPosSeparatingAngle;
		public double m_formationSphereScaleY;
	    public double m_ratioFromMemberSpaceSizeToLeaderShipSize;
	    public double m_formationAngle;
        public double m_distanceFixOffset;
	    public int m_memberCountPerPanelSide;
	    public int m_squareMatrixPanelCount;

		/// <summary>
		/// Runs once before the type is first used. In Default, m_isFormationFlipped and both panel
		/// counts are left at false and zero.
		/// </summary>
		static FormationCreatingInfo() {
			Default = new FormationCreatingInfo() {
				m_ratioFromSphereRadiusToLeaderShipSize = 20.0,
				m_formationPosSeparatingAngle = 30.0,
				m_formationSphereScaleY = 1.0,
			    m_ratioFromMemberSpaceSizeToLeaderShipSize = 2.0,
			    m_formationAngle = 90.0,
			    m_distanceFixOffset  = 0.0,
			};
		}
	    
	    /// <summary>
	    /// An angle of zero or below becomes 1.0; for example, -5 yields 1.0.
	    /// m_formationSphereScaleY stays 0 here rather than Default's 1.0.
	    /// </summary>
	    public static FormationCreatingInfo CreateFormationInfoDefaultType(double ratio, double angle , bool isFlipped = false, double fixOffset =0.0) {
	        return new FormationCreatingInfo() {
	            m_ratioFromSphereRadiusToLeaderShipSize = ratio,
		        m_formationPosSeparatingAngle = angle>0 ? angle:1.0,
	            m_isFormationFlipped = isFlipped,
	            m_distanceFixOffset = fixOffset,
	        };
	    }

	    public static FormationCreatingInfo CreateFormationInfoEllipsoid(double ratio, double angle,double scale=1.0 ,double fixOffset = 0.0) {
		    return new FormationCreatingInfo() {
			    m_ratioFromSphereRadiusToLeaderShipSize = ratio,
			    m_formationPosSeparatingAngle = angle > 0 ? angle : 1.0,
			    m_formationSphereScaleY  =scale,
			    m_distanceFixOffset = fixOffset,
		    };
	    }
	    

		/// <summary>
		/// The angle is stored as given, so zero or negative values pass through unchanged.
		/// </summary>
		public static FormationCreatingInfo CreateFormationInfoWildGoose(double ratio, double angle, bool isFlipped = false, double fixOffset = 0.0) {
	        return new FormationCreatingInfo() {   
			    m_ratioFromMemberSpaceSizeToLeaderShipSize = ratio,
			    m_formationAngle = angle,
			    m_isFormationFlipped = isFlipped,
			    m_distanceFixOffset =fixOffset,
	        };
		}

        /// <summary>
        /// Both counts are cast from double to int, which truncates toward zero: 3.7 panels become
        /// 3.
        /// </summary>
        public static FormationCreatingInfo CreatFormationInfoSquareMatrix(double pannelCount, double memberCountPerSide, double ratio, double fixOffset = 0.0) {
	        return new FormationCreatingInfo() {
	            m_squareMatrixPanelCount = (int)pannelCount,
				m_memberCountPerPanelSide = (int)memberCountPerSide,
				m_ratioFromMemberSpaceSizeToLeaderShipSize = ratio,
				m_distanceFixOffset = fixOffset,
	        };			
		}
        

		/// <summary>
		/// Reading Default returns a copy of the struct, so changing that copy leaves Default
		/// unchanged. Only the static constructor sets it.
		/// </summary>
		public static FormationCreatingInfo Default {
			get;
			private set;
		}
	}
}
