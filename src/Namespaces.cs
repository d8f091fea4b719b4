// Namespaces of the maker's libraries that files import without using any of their types.
namespace iGaming { }
namespace iGamingDll { }
namespace We5 { }
namespace igaming.Sicbo3D { }
