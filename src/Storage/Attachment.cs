namespace Storage
{
    /// <summary>
    /// The latest data block read for one device address.
    /// </summary>
    public class Attachment
    {
        private long id;
        private byte[] content;

        public Attachment(long id, byte[] content)
        {
            this.id = id;
            this.content = content;
        }

        public long GetId()
        {
            return id;
        }

        /// <summary>
        /// Replaces the block with a newer one for the same address.
        /// </summary>
        public void SetContent(byte[] content)
        {
            this.content = content;
        }
    }
}
