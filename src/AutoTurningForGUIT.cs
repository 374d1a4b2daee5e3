using UnityEngine;

#pragma warning disable

[ExecuteInEditMode]

public class AutoTurningForGUIT : MonoBehaviour {
	
	/// <summary>
	/// Layout is authored for a 1024x512 reference screen: height units over 512, width units over
	/// 1024.
	/// </summary>
	const int _CommonFactor = 512;
	
	public enum m_AutosizeTypes {Auto = 0, WithWidth = 1, WithHeight = 2} 
	public enum m_TypePositionOn {TopLeft = 0, TopRight = 1, Center = 2, BottomLeft = 3, BottomRight = 4}
	
    //****************
	// vars publicas
    //****************
	public m_TypePositionOn m_PositionOn;
	public m_AutosizeTypes m_AutosizeType;
	public Rect m_Pos = new Rect(0,0,0,0);
	
    //****************
	// vars privadas
    //****************
	private Rect m_lastPos;
	private Rect m_completePos = new Rect(0,0,0,0);
	private float m_Factor;
	private float lastHeight;
	private float lastWidth;
	
	void Awake () {
		CalculateCompletePosition(Screen.width, Screen.height);
	}
	
	/// <summary>
	/// Scales and anchors m_Pos from reference units into pixels and writes the result to the
	/// GUITexture pixel inset.
	/// </summary>
	public void CalculateCompletePosition (float screenWidth, float screenHeight) {
		
		//*************************
		// Factor de Redimension
		//*************************
		bool resized = lastWidth != screenWidth || lastHeight != screenHeight;
		if (resized) {
			if (m_AutosizeType == m_AutosizeTypes.Auto) {
				// Wider than 2:1 scales by height, otherwise by width. Example: 1920x1080 is not
				// wider than 2:1, so the factor is 1920/1024 = 1.875.
				if (screenHeight < screenWidth / 2) {
					// la resolucion es de mas de 2:1
					// como seguramente va a tener mas ancho, usamos el screenHeight para sacar el factor.
					m_Factor = screenHeight / _CommonFactor;
				} else {
					// la resolucion es de menos de 2:1
					// como seguramente van a tener mas alto, usamos el screenWidth para sacar el factor.
					m_Factor = screenWidth / (_CommonFactor*2);
				}
			} else if (m_AutosizeType == m_AutosizeTypes.WithHeight) {
				m_Factor = screenHeight / _CommonFactor;
			} else if (m_AutosizeType == m_AutosizeTypes.WithWidth) {
				m_Factor = screenWidth / (_CommonFactor*2);
			}
			
			lastWidth = screenWidth;
			lastHeight = screenHeight;
		}
		//*************************
		// Nos fijamos si cambio en algo la pocision o la pantalla, sino no ejecutamos to doo el codigo de recalcular pos.
		//*************************
		if (resized || m_completePos.x != m_Pos.x || 
			m_completePos.y != m_Pos.y ||
			m_completePos.width != m_Pos.width ||
			m_completePos.height != m_Pos.height ) {
			
			//*************************
			// Calculos para la pocision del GUI
			//*************************
			m_completePos.width = m_Pos.width * m_Factor;
			m_completePos.height = m_Pos.height * m_Factor;
			//*************************
			// Pocisionando el GUI de acuerdo a la eleccion del inspector
			//*************************
	        switch (m_PositionOn) {
	            case m_TypePositionOn.BottomLeft:
	                m_completePos.x = m_completePos.y = 0;
	                m_completePos.x += m_Pos.x * m_Factor;
	                m_completePos.y += m_Pos.y * m_Factor;
	                break;
	            case m_TypePositionOn.BottomRight:
	                m_completePos.x = screenWidth - m_completePos.width;
	                m_completePos.y = 0;
	                m_completePos.x -= m_Pos.x * m_Factor;
	                m_completePos.y += m_Pos.y * m_Factor;
	                break;
	            case m_TypePositionOn.TopLeft:
	                m_completePos.x = 0;
	                m_completePos.y = screenHeight - m_completePos.height;
	                m_completePos.x += m_Pos.x * m_Factor;
	                m_completePos.y -= m_Pos.y * m_Factor;
	                break;
	            case m_TypePositionOn.TopRight:
	                m_completePos.x = screenWidth - m_completePos.width;
	                m_completePos.y = screenHeight - m_completePos.height;
	                m_completePos.x -= m_Pos.x * m_Factor;
	                m_completePos.y -= m_Pos.y * m_Factor;
	                break;
	            case m_TypePositionOn.Center:
	                m_completePos.x = screenWidth/2 - m_completePos.width/2;
	                m_completePos.y = screenHeight/2 - m_completePos.height/2;
	                m_completePos.x += m_Pos.x * m_Factor;
	                // For Center, a positive y offset moves the element down.
	                m_completePos.y -= m_Pos.y * m_Factor;
	                break;
	        }
			
			m_lastPos = m_Pos;
			
			//*************************
			// Recalculando el rect para asignarsela a la textura
			//*************************
	        guiTexture.pixelInset = m_completePos;
		}
	}
	
	void Update () {
		CalculateCompletePosition(Screen.width, Screen.height);
	}
}
