namespace alsaVia {
    
    public partial class App : System.Windows.Application {
        
        public App() {
        }
    }
}
