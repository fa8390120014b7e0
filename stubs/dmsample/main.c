int count;
int total;

void add(int n)
{
    total += n;
}

int main(void)
{
    for (count = 0; count < 10; count++)
    {
        add(count);
    }
    return total;
}
