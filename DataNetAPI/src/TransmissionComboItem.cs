/*
 * Pairs a count of samples between transmissions with the text shown for it, which Name reads and
 * writes. The defaults are one sample and an empty string, and the constructor overwrites both.
 * Because the count is a byte, it ranges from 0 to 255.
 */
namespace DataNetAPI
{
    public class TransmissionComboItem
    {
        private byte _NumberOfSamplesBetweenTransmissions = 1;
        public byte NumberOfSamplesBetweenTransmissions
        {
            get { return _NumberOfSamplesBetweenTransmissions; }
            set { _NumberOfSamplesBetweenTransmissions = value; }
        }

        private string TransmissionTimeString = "";

        public string Name
        {
            get { return TransmissionTimeString; }
            set { TransmissionTimeString = value; }
        }

        public TransmissionComboItem(byte NumberOfSamplesBetweenTransmissions, string TransmissionTimeString)
        {
            this.NumberOfSamplesBetweenTransmissions = NumberOfSamplesBetweenTransmissions;
            this.TransmissionTimeString = TransmissionTimeString;
        }
    }
}
