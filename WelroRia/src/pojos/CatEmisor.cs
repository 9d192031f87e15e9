/*
 * Holds an emitter key; Ventas references it through catEmisor.
 */
namespace WelroRia.pojos
{
    public class CatEmisor
    {
        public CatEmisor() { }

        public virtual int pkEmisor { get; set; }
    }
}
