/*
 * Fills the area combo box with 47 area names and gives each one a handler that stores its index
 * as areaId. Each handler then passes that number to EntryScript's AreaNumber by SendMessage on
 * the object named "Main Camera". The combo box's label shows the name and EntryScript gets the
 * number, so these two values arrive by different routes.
 */
using UnityEngine;
using Kender.uGUI;

namespace Kender.uGUI
{
	public class AreaComboBox : MonoBehaviour
	{
		/// <summary>
		/// This is the combo box to fill. It has to be assigned before Start runs, because Start
		/// calls AddItems on it.
		/// </summary>
		public AComboBox comboBox;

		/// <summary>
		/// Holds the index of the most recent selection, from 0 to 46. A handler writes it just
		/// before SetAreaId reads it.
		/// </summary>
		public int areaId;

		void Start ()
		{
			// Items are built first and handlers attached afterwards. The number each handler
			// stores must match the item's position in the AddItems call below.
			var hokkaido = new ComboBoxItem("北海道");
			var aomori = new ComboBoxItem("青森県");
			var iwate = new ComboBoxItem("岩手県");
			var miyagi = new ComboBoxItem("宮城県");
			var akita = new ComboBoxItem("秋田県");
			var yamagata = new ComboBoxItem("山形県");
			var fukushima = new ComboBoxItem("福島県");
			var ibaraki = new ComboBoxItem("茨城県");
			var tochigi = new ComboBoxItem("栃木県");
			var gumma = new ComboBoxItem("群馬県");
			var saitama = new ComboBoxItem("埼玉県");
			var tiba = new ComboBoxItem("千葉県");
			var tokyo = new ComboBoxItem("東京都");
			var kanagawa = new ComboBoxItem("神奈川県");
			var niigata = new ComboBoxItem("新潟県");
			var toyama = new ComboBoxItem("富山県");
			var isikawa = new ComboBoxItem("石川県");
			var hukui = new ComboBoxItem("福井県");
			var yamanashi = new ComboBoxItem("山梨県");
			var nagano = new ComboBoxItem("長野県");
			var gihu = new ComboBoxItem("岐阜県");
			var sizuoka = new ComboBoxItem("静岡県");
			var aiti = new ComboBoxItem("愛知県");
			var mie = new ComboBoxItem("三重県");
			var siga = new ComboBoxItem("滋賀県");
			var kyoto = new ComboBoxItem("京都府");
			var osaka = new ComboBoxItem("大阪府");
			var hyogo = new ComboBoxItem("兵庫県");
			var nara = new ComboBoxItem("奈良県");
			var wakayama = new ComboBoxItem("和歌山県");
			var tottori = new ComboBoxItem("鳥取県");
			var simane = new ComboBoxItem("島根県");
			var okayama = new ComboBoxItem("岡山県");
			var hiroshima = new ComboBoxItem("広島県");
			var yamaguti = new ComboBoxItem("山口県");
			var tokushima = new ComboBoxItem("徳島県");
			var kagawa = new ComboBoxItem("香川県");
			var ehime = new ComboBoxItem("愛媛県");
			var kochi = new ComboBoxItem("高知県");
			var hukuoka = new ComboBoxItem("福岡県");
			var saga = new ComboBoxItem("佐賀県");
			var nagasaki = new ComboBoxItem("長崎県");
			var kumamoto = new ComboBoxItem("熊本県");
			var oita = new ComboBoxItem("大分県");
			var miyazaki = new ComboBoxItem("宮崎県");
			var kagosima = new ComboBoxItem("鹿児島県");
			var okinawa = new ComboBoxItem("沖縄県");


                        // Each handler sets its own fixed id before calling SetAreaId. For
                        // example, selecting the item "東京都" stores 12 and sends 12.
                        hokkaido.OnSelect += () =>
			{
				areaId = 0;
				SetAreaId();
			};
			aomori.OnSelect += () => 
			{
				areaId = 1;
				SetAreaId();
			};     
			iwate.OnSelect += () => 
			{
				areaId = 2;
				SetAreaId();
			};   
			miyagi.OnSelect += () => 
            {
				areaId = 3;
				SetAreaId();
			};  
			akita.OnSelect += () => 
			{
				areaId = 4;
				SetAreaId();
			};    
			yamagata.OnSelect += () => 
			{
				areaId = 5;
				SetAreaId();
			}; 
			fukushima.OnSelect += () => 
			{
				areaId = 6;
				SetAreaId();
			}; 
			ibaraki.OnSelect += () => 
			{
				areaId = 7;
				SetAreaId();
			}; 
            tochigi.OnSelect += () => 
            {
				areaId = 8;
				SetAreaId();
			}; 
			gumma.OnSelect += () => 
			{
				areaId = 9;
				SetAreaId();
			};   
			saitama.OnSelect += () => 
			{
				areaId = 10;
				SetAreaId();
			}; 
			tiba.OnSelect += () => 
			{
				areaId = 11;
				SetAreaId();
			}; 
			tokyo.OnSelect += () => 
			{
				areaId = 12;
				SetAreaId();
			};     
			kanagawa.OnSelect += () => 
			{
				areaId = 13;
				SetAreaId();
			};   
			niigata.OnSelect += () => 
			{
				areaId = 14;
				SetAreaId();
			};    
			toyama.OnSelect += () => 
			{
				areaId = 15;
				SetAreaId();
			};     
			isikawa.OnSelect += () => 
			{
				areaId = 16;
				SetAreaId();
			};   
			hukui.OnSelect += () => 
			{
				areaId = 17;
				SetAreaId();
			};        
			yamanashi.OnSelect += () => 
			{
				areaId = 18;
				SetAreaId();
			};  
			nagano.OnSelect += () => 
			{
				areaId = 19;
				SetAreaId();
			};     
			gihu.OnSelect += () => 
			{
				areaId = 20;
				SetAreaId();
			};       
			sizuoka.OnSelect += () => 
			{
				areaId = 21;
				SetAreaId();
			};   
			aiti.OnSelect += () => 
			{
				areaId = 22;
				SetAreaId();
			};        
			mie.OnSelect += () => 
			{
				areaId = 23;
				SetAreaId();
			};         
			siga.OnSelect += () => 
			{
				areaId = 24;
				SetAreaId();
			};       
			kyoto.OnSelect += () => 
			{
				areaId = 25;
				SetAreaId();
			};       
			osaka.OnSelect += () => 
			{
				areaId = 26;
				SetAreaId();
			};       
			hyogo.OnSelect += () => 
			{
				areaId = 27;
				SetAreaId();
			};       
			nara.OnSelect += () => 
			{
				areaId = 28;
				SetAreaId();
			};       
			wakayama.OnSelect += () => 
			{
				areaId = 29;
				SetAreaId();
			};       
			tottori.OnSelect += () => 
			{
				areaId = 30;
				SetAreaId();
			};     
			simane.OnSelect += () => 
			{
				areaId = 31;
				SetAreaId();
			};       
			okayama.OnSelect += () => 
			{
				areaId = 32;
				SetAreaId();
			};     
			hiroshima.OnSelect += () => 
			{
				areaId = 33;
				SetAreaId();
			};     
			yamaguti.OnSelect += () => 
			{
				areaId = 34;
				SetAreaId();
			};     
			tokushima.OnSelect += () => 
			{
				areaId = 35;
				SetAreaId();
			};     
			kagawa.OnSelect += () => 
			{
				areaId = 36;
				SetAreaId();
			};
			ehime.OnSelect += () => 
			{
				areaId = 37;
				SetAreaId();
			};     
			kochi.OnSelect += () => 
			{
				areaId = 38;
				SetAreaId();
			};     
			hukuoka.OnSelect += () => 
			{
				areaId = 39;
				SetAreaId();
			};     
			saga.OnSelect += () => 
			{
				areaId = 40;
				SetAreaId();
			}; 
			nagasaki.OnSelect += () => 
			{
				areaId = 41;
				SetAreaId();
			};     
			kumamoto.OnSelect += () => 
			{
				areaId = 42;
				SetAreaId();
			};   
			oita.OnSelect += () => 
			{
				areaId = 43;
				SetAreaId();
			};     
			miyazaki.OnSelect += () => 
			{
				areaId = 44;
				SetAreaId();
			};  
			kagosima.OnSelect += () => 
			{
				areaId = 45;
				SetAreaId();
			};      
			okinawa.OnSelect += () =>
					{
				areaId = 46;
				SetAreaId();
			};  
			// The order here matches the ids 0 to 46 used in the handlers above. Reordering items
			// without changing those numbers would send the wrong area to the server.
			comboBox.AddItems (
				hokkaido, aomori, iwate, miyagi, akita, yamagata, fukushima,
				ibaraki, tochigi, gumma, saitama, tiba, tokyo, kanagawa,
                niigata, toyama, isikawa, hukui, yamanashi, nagano, gihu, sizuoka, aiti, mie, siga,
				kyoto, osaka, hyogo, nara, wakayama, tottori, simane, okayama, hiroshima, yamaguti,
				tokushima, kagawa, ehime, kochi, hukuoka, saga, nagasaki, kumamoto,
				oita, miyazaki, kagosima, okinawa);

			// Index 0 matches EntryScript's default areaId of 0 and the "北海道" label that
			// TapResetUserEntry restores.
			comboBox.SelectedIndex = 0;
		}
		/// <summary>
		/// Passes the current areaId to EntryScript, which uses it as user_area when it registers.
		/// </summary>
		private void SetAreaId()
		{
			Debug.Log("Set number to EntryScript" + areaId);
			// The receiver is found by object name, so the EntryScript component has to sit on the
			// object named "Main Camera" for AreaNumber to run.
			GameObject mainCamera = GameObject.Find("Main Camera");
			mainCamera.SendMessage("AreaNumber", areaId);
		}
	}
}
