namespace Employee
{
    class Radio_Region:Region
    {
        public virtual void Initialize()
        {
        }
    }
}
