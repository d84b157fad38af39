namespace Employee
{
    class DVD_Region:Region
    {
        public virtual void Initialize()
        {
        }
    }
}
