namespace Employee
{
    class Picture_Region:Region
    {
        public virtual void Initialize()
        {
        }
    }
}
