/*
 * Carries one study row as plain get/set properties: Form1 copies PinYin, Character, English and,
 * for sound, SoundLocation from a DataRow, then reads them back into its display slots. The string
 * fields start empty rather than null.
 */
namespace ChineseStudy
{
	public class StudySet
	{
		private int i_StudySetID;
		private string s_PinYin = "";
		private string s_Character = "";
		private string s_English = "";
		private string s_SoundLocation = "";

		public int StudySetID
		{
			get
			{
				return i_StudySetID;
			}
			set
			{
				i_StudySetID = value;
			}
		}
		public string PinYin
		{
			get
			{
				return s_PinYin;
			}
			set
			{
				s_PinYin = value;
			}
		}
		public string Character
		{
			get
			{
				return s_Character;
			}
			set
			{
				s_Character = value;
			}
		}
		public string English
		{
			get
			{
				return s_English;
			}
			set
			{
				s_English = value;
			}
		}
		public string SoundLocation
		{
			get
			{
				return s_SoundLocation;
			}
			set
			{
				s_SoundLocation = value;
			}
		}

		public StudySet()
		{
		}
	}
}
