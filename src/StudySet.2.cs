namespace ChineseStudy
{
    /// <summary>
    /// Plain holder with no checks; each field stays null until assigned, so callers must handle
    /// null.
    /// </summary>
    public class StudySet
    {
        #region Variables

        private string _pinYin;
        private string _character;
        private string _english;
        private string _soundLocation;

        #endregion

        #region Accessors

        public string PinYin
        {
            get { return _pinYin; }
            set { _pinYin = value; }
        }
        public string Character
        {
            get { return _character; }
            set { _character = value; }
        }
        public string English
        {
            get { return _english; }
            set { _english = value; }
        }

        /// <summary>
        /// Stored as given; nothing here checks that the recording exists.
        /// </summary>
        public string SoundLocation
        {
            get { return _soundLocation; }
            set { _soundLocation = value; }
        }

        #endregion
    }
}
